/*
 * Plays a sound the first time this object's collider bounds fall inside the main camera's view
 * frustum while WindowJumpscare.inside is true. The test uses bounds only, so an object behind a
 * wall still counts as seen. alreadyPlayed stops any later plays.
 */
using UnityEngine;

public class JeffLooking : MonoBehaviour
{
    private Plane[] cameraFrustum;

    private Collider collider;

    private Camera camera;

    private MeshRenderer renderer;

    public bool alreadyPlayed;

    public AudioSource sound;
    void Start()
    {
        camera = Camera.main;

        renderer = GetComponent<MeshRenderer>();

        collider = renderer.GetComponent<Collider>();

    }

    void Update()
    {
        Bounds colliderBounds = collider.bounds;

        cameraFrustum = GeometryUtility.CalculateFrustumPlanes(camera);

        if (GeometryUtility.TestPlanesAABB(cameraFrustum, colliderBounds) && alreadyPlayed == false && WindowJumpscare.inside == true)
        {
            alreadyPlayed = true;
            sound.Play();
        }
    }
}
