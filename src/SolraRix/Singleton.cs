using UnityEngine;

namespace SolraRix
{
   /// <summary>
   /// Base class of the components that exist once in a scene. Instance gives the one in the scene,
   /// or makes one on a new GameObject when the scene has none.
   /// Subclasses declare their own private Awake/OnEnable, so nothing here relies on engine messages.
   /// </summary>
   /// <typeparam name="T">The subclass itself.</typeparam>
   public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
   {
      #region Static Attributes
      /// <summary>
      /// Tag used for debug traces.
      /// </summary>
      private static string k_tag = "PRIDEREL-Singleton";

      /// <summary>
      /// The instance found or made by the last call to Instance.
      /// </summary>
      private static T m_instance;
      #endregion

      #region Accessors
      /// <summary>
      /// The cached instance while it is alive; once destroyed (Unity null) it is looked up again in
      /// the scene, and a new GameObject named after T is made when none is found.
      /// </summary>
      public static T Instance
      {
         get
         {
            if (m_instance == null)
            {
               m_instance = FindObjectOfType<T>();

               if (m_instance == null)
               {
                  if (Debug.isDebugBuild) Trace.TLogWarning(k_tag, "No '{0}' in the scene. Creating one.", typeof(T).Name);

                  GameObject l_go = new GameObject(typeof(T).Name);
                  m_instance = l_go.AddComponent<T>();
               }
            }

            return m_instance;
         }
      }
      #endregion
   }
}
