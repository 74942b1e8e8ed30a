/*
 * Publishes the global shader vector _CTI_TransFade, built from a translucent lighting range cut
 * by ten percent and a fade length scaled from it.
 */
using UnityEngine;

namespace CTI
{
    public static class CTI_Utils
    {
        public static void SetTranslucentLightingFade(float TranslucentLightingRange, float FadeLengthFactor)
        {
            TranslucentLightingRange *= 0.9f;
            float fadeLength = TranslucentLightingRange * FadeLengthFactor;
            // The second component reduces to 2 × range × fadeLength; range 10 and factor 0.5 give
            // range 9, fade 4.5 and the vector (81, 81).
            Shader.SetGlobalVector("_CTI_TransFade", new Vector2(TranslucentLightingRange * TranslucentLightingRange, fadeLength * fadeLength * (TranslucentLightingRange / fadeLength * 2f)));
        }
    }
}
