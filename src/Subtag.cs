using UnityEngine;

public enum SubTag
{
    Door
}

/// <summary>
/// Tells what kind of Interactable its object is; ZombieAI opens the ones that are doors.
/// </summary>
public class Subtag : MonoBehaviour
{
    public SubTag subtag;
}
