using UnityEngine;

/// <summary>
/// Forwards a button press to another object by method name, passing this object's name.
/// </summary>
public class ButtonPushed : MonoBehaviour 
{
  public GameObject SendMessageTo;

  public string CallMethod;


	// Use this for initialization
	void Start () 
  {
		Debug.Log(this.gameObject.name);

	}
	
	// Update is called once per frame
	void Update () {
	
	}


  public void Pushed()
  {
    // SendMessage calls every method named CallMethod on the target object's components. By
    // default it logs an error if no receiver is found.
    SendMessageTo.SendMessage(CallMethod, this.gameObject.name);
  }
}
