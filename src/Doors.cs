using UnityEngine;
using TMPro;

public class Doors : MonoBehaviour
{
    public bool interact;
    public TMP_Text itemText;

    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        // The prompt is rewritten every frame from interact. This component never opens anything
        // itself.
        if (interact == true)
        {
            itemText.text = "Open";
        }
        else
        {
            itemText.text = "";
        }
    }

    /// <summary>
    /// Enter rather than Stay, so interact is set once per entry and cleared on exit.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = false;
        }
    }
}
