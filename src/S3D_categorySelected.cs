using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only reports which button was clicked.
/// </summary>
public class S3D_categorySelected : MonoBehaviour {
    public Button button;

    /// <summary>
    /// Logs the parameter's name, not the button field's.
    /// </summary>
    public void OnClicked(Button button)
    {
        print(button.name);
        
    }
}
