using UnityEngine;

/// <summary>
/// The level's finish screen; Pauser reads whether it is up.
/// </summary>
public class FinishGUIController : MonoBehaviour
{
}
