/*
 * Holds one static instance per component type. A derived component sets Instance in its Awake.
 * Until then, the getter logs an error and throws NullReferenceException. OnApplicationQuit clears
 * the reference.
 */
using UnityEngine;
using System;

public class MonoSingleton<T> : MonoBehaviour
{

    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                string name = typeof(T).Name;

                string error = name + " is not attached to a gameObject or the gameObject is not active." +
                               "\nMake also sure to set 'Instance = this;' in your Awake() function!";
                Debug.LogError(error);
                throw new NullReferenceException(error);
            }
            return _instance;
        }

        protected set { _instance = value; }
    }

    /// <summary>
    /// Use this to test availability where reading Instance would throw.
    /// </summary>
    public static bool IsInitialized
    {
        get { return _instance != null; }
    }



    protected virtual void OnApplicationQuit()
    {
        
        _instance = default(T);
    }


}
