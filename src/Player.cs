using UnityEngine;

public class Player : MonoBehaviour
{
    public bool clicked;
    public bool isStarted;
    /// <summary>
    /// Units per second.
    /// </summary>
    public float speed = 5f;
    Vector2 directionalInput;

    public void SetDirectionalInput(Vector2 input)
    {
        directionalInput = input;
    }

    void Update()
    {
        // A tap starts the run; until then the player stands.
        if (clicked)
        {
            isStarted = true;
        }
        if (isStarted)
        {
            transform.position += new Vector3(directionalInput.x * speed * Time.deltaTime, 0, 0);
        }
    }
}
