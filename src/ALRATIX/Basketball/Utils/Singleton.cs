using UnityEngine;

namespace ALRATIX.Basketball.Utils
{
    /// <summary>
    /// Generic persistent Singleton for MonoBehaviour Unity Objects.
    /// Attach this script at the top of your classe's definition, replacing its inheritance from "MonoBehaviour".
    /// </summary>
    public class Singleton<T> : MonoBehaviour
        where T : MonoBehaviour
    {
        private static T m_instance;
        
        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // Lazy lookup for when Instance is read before any Awake has run; the found
                    // object is kept across scene loads.
                    m_instance = FindObjectOfType<T>();
                    DontDestroyOnLoad(m_instance.gameObject);
                }
                return m_instance;
            }
        }

        public virtual void Awake()
        {
            if (m_instance == null)
            {
                m_instance = this as T;
                DontDestroyOnLoad(this);
            }
            else
            {
                // A later copy, such as one from a reloaded scene, destroys its whole GameObject,
                // so only the first instance persists.
                if (this != m_instance)
                    Destroy(this.gameObject);
            }
        }
    }
}
