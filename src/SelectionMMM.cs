using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// This component has no behaviour; attaching it changes nothing at runtime.
/// </summary>
public class SelectionMMM : MonoBehaviour
{
    
   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   

}
