using UnityEngine;
using UnityEngine.SceneManagement;

public class music: MonoBehaviour
{
    static public GameObject instance = null;
   
    /// <summary>
    /// The first instance persists across scenes; copies in later-loaded scenes destroy themselves,
    /// so only one music source plays.
    /// </summary>
    private void Awake() {
        if (instance == null)
        {
            instance = gameObject;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != gameObject)
        {
            Destroy(gameObject);
        } 
        
       
    }

    /// <summary>
    /// On every scene load, it attaches to the new main camera unless that camera is named "1", in
    /// which case it only copies the position.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        
        GameObject cam=GameObject.FindGameObjectWithTag("MainCamera");
        if(cam.gameObject.name!="1")
        {
            gameObject.transform.parent=cam.transform;
            transform.localPosition=Vector3.zero;
            Debug.Log("1");
        }
        else
        {
            Debug.Log("2");
            gameObject.transform.position=cam.transform.position;
        }
    }
      /// <summary>
      /// Detached on unload so it is not left under an object from the outgoing scene. sceneUnloaded
      /// comes after that scene's objects are gone, so the loaders detach it before they load.
      /// </summary>
      void OnSceneUnloaded(Scene scene)
    {
        
        gameObject.transform.parent=null;
    }
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
    }
     void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.sceneUnloaded += OnSceneUnloaded;
    }
    void Disco()
    {
        Destroy(gameObject);
    }
  
}
