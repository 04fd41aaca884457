using UnityEngine;

public class ArrowsControll : MonoBehaviour { //анімація для кнопок для телефону
	Animator anim;
	// Start is called before the first frame update
	void Start()
	{
		anim = GetComponent<Animator>();
	}
	/// <summary>
	/// Down and Up must be trigger parameters in the Animator controller.
	/// </summary>
	public void TapDown(){
		anim.SetTrigger("Down");
	}
	public void TapUp(){
		anim.SetTrigger("Up");
	}
}
