/*
 * Shows an on/off state by colouring the emission of this object's material. Every frame it
 * applies Open_color or Close_color according to the public Open flag, so changes made elsewhere
 * appear at once.
 */
using UnityEngine;

[System.Serializable]
public class Switch : MonoBehaviour
{
    Renderer curr_obj;
    public bool Open;
    public Color32 Open_color;
    public Color32 Close_color;
    
    // Use this for initialization
    void Start()
    {
        curr_obj = GetComponent<Renderer>();
        // This changes the shared material, so every renderer using that material is switched to
        // the Standard shader.
        curr_obj.sharedMaterial.shader = Shader.Find("Standard");
    }
    
    // Update is called once per frame
    void Update()
    {
        set_lock();
    }

    private void set_lock()
    {   
            if (Open)
            {
                // Accessing .material gives this renderer its own material instance, so only this
                // switch changes colour.
                curr_obj.material.SetColor("_EmissionColor",Open_color);
            }
            else
            {
                curr_obj.material.SetColor("_EmissionColor", Close_color);
            }
    }
}
