using UnityEngine;
using System.Collections;
/// <summary>
/// This script is placed in the "Jump" button which has a separate task than before as this just lets you jump
/// </summary>
public class Jump_Button : MonoBehaviour
{
    /// <summary>
    /// The jump time is how long the player jumps for when the button is pressed
    /// </summary>
    public float Jump_Time = 1.2f;
    public bool JumpEN = true;

    /// <summary>
    /// This jumping bool activates and deactivates the jump actions as well restricting the player from being able to hold
    /// down the jump button
    /// 
    /// </summary>
    public bool Jumping;

    /// <summary>
    /// This restricts the jump from being held down as its a coroutine which runs automatically for jump time
    /// </summary>
    /// <returns></returns>
    IEnumerator No_Holding()
    {
        // Jumping ends after Jump_Time even if the button is still held. Releasing sooner ends it
        // then.
        yield return new WaitForSeconds(Jump_Time);
        Jumping = false;
    }
    tk2dSpriteAnimator Boton;

    public Explore_Movement EXPploreScript;

    float Seconds;
    RaycastHit hit;

    /// <summary>
    /// When the mouse down happens, it makes jump go true and starts the coroutine, in place of an earlier press's one
    /// </summary>
    void OnMouseDown()
    {
        Boton.Play("Button Down");
        Jumping = true;
        StopAllCoroutines();
        StartCoroutine(No_Holding());
    }

    /// <summary>
    /// When the mouse up happens it goes false
    /// </summary>
    void OnMouseUp()
    {
        Boton.Play("Button Up");
        Jumping = false;
    }
    // Use this for initialization
    void Start()
    {
        Boton = GetComponent<tk2dSpriteAnimator>();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
