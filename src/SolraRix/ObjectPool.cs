/*
 * Keeps a reusable set of instances of one prefab, parented under a given GameObject, so callers
 * take and return objects instead of creating and destroying them. CreatePool must run first. It
 * fills the free list and, when given a positive life time, starts a coroutine that returns each
 * handed-out object after that many seconds. GetObject takes from the front of the free list or,
 * if growth is allowed, creates another instance. Recycle, PoolLink and DestroyOrRecycle put
 * objects back inactive, and ClearPool, also run from OnDestroy, destroys what the pool still
 * tracks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolraRix
{
    public class ObjectPool : MonoBehaviour
    {
        private static string k_tag = "PRIDEREL-ObjectPool";

        // Auto Recyle structure
        private struct AutoRecycleObject
        {
            /// <summary>
            /// The handed-out object and the Time.time at which AutoRecycle should return it.
            /// </summary>
            public GameObject m_obj;
            public float m_time;

            public AutoRecycleObject(GameObject p_obj, float p_time)
            {
                m_obj = p_obj;
                m_time = p_time;
            }
        }


        // Non-Auto Recyle data
        private bool m_willGrow;
        /// <summary>
        /// Counts every instance created, including growth, while m_objectPool.Count is the number
        /// free; LogStatus prints both.
        /// </summary>
        private int m_poolSize;
        private GameObject m_objectToPool;   // this is the object we will instantiate
        /// <summary>
        /// Free objects, taken from index 0 and appended at the end when returned.
        /// </summary>
        private List<GameObject> m_objectPool;
        /// <summary>
        /// Parent for every instance; it must not be null, because CreateObject and Recycle read
        /// its transform.
        /// </summary>
        private GameObject m_poolParent;

        // Auto-Recyle data
        private List<AutoRecycleObject> m_autoRecycleList;
        /// <summary>
        /// m_autoRecycleList holds pending returns in the order objects were handed out;
        /// m_autoRecyclePool holds spare entries that GetAutoRecycleObject reuses.
        /// </summary>
        private List<AutoRecycleObject> m_autoRecyclePool;
        private bool m_isAutoRecycle = false;
        private float m_lifeTime;

        private Coroutine m_autoRecycleCoroutine;

        // Pool of objects
		public void CreatePool(GameObject p_prefab, float p_lifeTime, int p_poolSize, GameObject p_poolParent, bool p_willGrow = true, bool p_activeAtStart = false)
        {
            m_poolParent = p_poolParent;
            m_objectToPool = p_prefab;
            m_poolSize = p_poolSize;
            m_willGrow = p_willGrow;

            if (Debug.isDebugBuild)
            {
                Trace.TLog(gameObject, k_tag, "Creating new '{0}' ObjectPool of {1} elements.", p_prefab.name, p_poolSize);
                Trace.TLog(gameObject, k_tag, " - Pool Parent\t-> '{0}'", p_poolParent != null ? p_poolParent.name : "Null");
                Trace.TLog(gameObject, k_tag, " - Auto Grow\t-> '{0}'", p_willGrow ? "YES" : "NO");
                Trace.TLog(gameObject, k_tag, " - Start Active\t-> '{0}'", p_activeAtStart ? "YES" : "NO");
            }

            // Auto Recycle Init
            if (p_lifeTime > 0.0f)
            {
                // A life time of zero or less leaves auto-recycling off. With 2.5, each object
                // handed out comes back about 2.5 seconds later.
                m_autoRecycleList = new List<AutoRecycleObject>();
                m_autoRecyclePool = new List<AutoRecycleObject>();
                m_lifeTime = p_lifeTime;
                m_isAutoRecycle = true;
                m_autoRecycleCoroutine = StartCoroutine(AutoRecycle());
            }


            m_objectPool = new List<GameObject>();
            for (int i = 0; i < p_poolSize; i++)
            {
                // IDs start at 1 and only label the debug log; a pool of 3 logs IDs 1, 2 and 3.
                GameObject obj = CreateObject(i + 1, p_activeAtStart);
                
                m_objectPool.Add(obj);

                // Auto Recyle
                if (m_isAutoRecycle)
                {
                    // One spare entry is made per initial object, so handing out the first objects
                    // needs no new entries.
                    m_autoRecyclePool.Add(new AutoRecycleObject(null, 0.0f));
                }
            }
        }

        private GameObject CreateObject(int p_id, bool p_active = false)
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLog(gameObject, k_tag, "Creating new Object with ID:{0}", p_id);
            }

            GameObject obj = Instantiate(m_objectToPool);
            // false keeps the prefab's local position, rotation and scale relative to the parent.
            obj.transform.SetParent(m_poolParent.transform, false);

            // Add the PoolLink to recycle the object itself.
            obj.AddComponent<PoolLink>().m_pool = this;

            // Set new obj active state
            obj.SetActive(p_active);

            return obj;
        }

        /// <summary>
        /// Each entry gets Time.time plus the same life time when added, so the list is in
        /// increasing time order and only the front entry needs waiting on. For example, with a
        /// life time of 5, objects taken at t=1 and t=2 come back at t=6 and t=7.
        /// </summary>
        private IEnumerator AutoRecycle()
        {
            while (true)
            {
                // Run the recycle loop
                if (m_autoRecycleList.Count > 0)
                {
                    // We have object to recycle.
                    AutoRecycleObject arObj = m_autoRecycleList[0];
                    m_autoRecycleList.RemoveAt(0);

                    // Wait if needed
                    float delay = (arObj.m_time - Time.time);
                    // AutoRecycleObject is a struct, so the call receives a copy; clearing it
                    // there leaves arObj.m_obj usable below.
                    ReleaseAutoRecycleObject(arObj);        // We can release the structure now
                    // The delay is zero or negative when the coroutine fell behind, and then the
                    // object is returned without waiting.
                    if (delay > 0)
                        yield return new WaitForSeconds(delay);

                    // Now we can recycle the object, unless it was recycled and handed out again
                    // meanwhile: its newer entry is then still waiting.
                    if (!m_autoRecycleList.Exists(p_entry => p_entry.m_obj == arObj.m_obj))
                        Recycle(arObj.m_obj);
                }
                else
                {
                    // Nothing to recyle, wait for "life time" seconds...
                    yield return new WaitForSeconds(m_lifeTime);
                }
            }
        }

        // Get and object from the pool
        public GameObject GetObject()
        {
            GameObject obj = null;

            // Get Object from pool
            if (m_objectPool.Count > 0)
            {
                // Objects are not activated here. Recycled ones are inactive, so the caller must
                // activate and place them.
                obj = m_objectPool[0];
                m_objectPool.RemoveAt(0);
            }
            else
            {
                // Already reached max, grow the pool?
                if (m_willGrow == true)
                {
                    // With 3 objects created and none free, m_poolSize becomes 4 and the new
                    // instance logs ID 4; it starts inactive.
                    ++m_poolSize;

                    // grow!
                    obj = CreateObject(m_poolSize);
                }
            }

            // Auto-recyle add
            if (m_isAutoRecycle && obj != null)
            {
                // The return time is fixed now. Recycling early does not remove this entry, and
                // AutoRecycle then relies on the Contains check in Recycle.
                m_autoRecycleList.Add(GetAutoRecycleObject(obj, Time.time + m_lifeTime));
            }

            // Null when the free list is empty and growth is off, so callers must check the
            // result.
            return obj;
        }

        // Get and object from the pool, with transform
        public GameObject GetObject(Vector3 p_position, Quaternion p_rotation)
        {
            GameObject obj = GetObject();

            // Set position and rotation if object is not null
            if (obj != null)
            {
                obj.transform.position = p_position;
                obj.transform.rotation = p_rotation;
            }

            return obj;
        }

        // Recyle the object.
        public void Recycle(GameObject p_gameObject)
        {
            // Already exist!! (avoid doublon)
            if (m_isAutoRecycle && m_objectPool.Contains(p_gameObject))
            {
                // Nothing to do, already in the ObjectPool 
                return;
            }

            // Adds object back to the pool with new state
            m_objectPool.Add(p_gameObject);
            // Objects placed elsewhere in the hierarchy come back under the pool parent. In
            // auto-recycle mode, the Contains check above lets AutoRecycle return an object the
            // caller already recycled without adding it twice.
            p_gameObject.transform.SetParent(m_poolParent.transform, false);
            p_gameObject.SetActive(false);
        }


        /// <summary>
        /// Takes a spare entry when one exists, otherwise allocates one; entries return to the
        /// spares through ReleaseAutoRecycleObject.
        /// </summary>
        private AutoRecycleObject GetAutoRecycleObject(GameObject p_object, float p_recycleTime)
        {
            if (m_autoRecyclePool.Count > 0)
            {
                AutoRecycleObject arGameObject = m_autoRecyclePool[0];
                m_autoRecyclePool.RemoveAt(0);

                // update datas
                arGameObject.m_obj = p_object;
                arGameObject.m_time = p_recycleTime;

                return arGameObject;
            }

            // Request a new one
            return new AutoRecycleObject(p_object, p_recycleTime);
        }

        private void ReleaseAutoRecycleObject(AutoRecycleObject p_arObject)
        {
            p_arObject.m_obj = null;
            p_arObject.m_time = 0.0f;

            // The cleared entry becomes a spare for the next GetObject.
            m_autoRecyclePool.Add(p_arObject);
        }


        // Logging (Debug Only)
        public void LogStatus()
        {
            if (Debug.isDebugBuild)
            {
                // Both are null before CreatePool, and m_objectPool is null again after ClearPool.
                if (m_objectPool != null && m_objectToPool != null)
                {
                    Trace.TLog(gameObject, k_tag, "Object Pool Type : {0} count {1}/{2}", m_objectToPool.name, m_objectPool.Count, m_poolSize);
                }
                else
                {
                    Trace.TLogWarning(gameObject, k_tag, "Object Pool not initialized");
                }
            }
        }


        public void ClearPool()
        {
            if (Debug.isDebugBuild)
            {
                Trace.TLog(gameObject, k_tag, "Cleaning the Pool for {0}", m_objectToPool != null ? m_objectToPool.name : "Null");
            }

            // Clear Pool
            if (m_objectPool != null)
            {
                while (m_objectPool.Count > 0)
                {
                    GameObject obj = m_objectPool[0];
                    m_objectPool.RemoveAt(0);
                    // Only free objects are destroyed here; handed-out objects are destroyed below
                    // only while an auto-recycle entry tracks them.
                    Destroy(obj);
                }

                m_objectPool = null;
            }

            // AutoRecyle Pool Clear
            if (m_isAutoRecycle)
            {
                if (m_autoRecycleList != null)
                {
                    while (m_autoRecycleList.Count > 0)
                    {
                        AutoRecycleObject obj = m_autoRecycleList[0];
                        m_autoRecycleList.RemoveAt(0);
                        // These are objects still handed out and waiting for their automatic
                        // return.
                        Destroy(obj.m_obj);
                    }
                    m_autoRecycleList = null;
                }

                if (m_autoRecycleCoroutine != null)
                {
                    // Stopping the coroutine keeps it from reading the list that was just set to
                    // null.
                    StopCoroutine(m_autoRecycleCoroutine);
                    m_autoRecycleCoroutine = null;
                }
                // With the flag reset, a second ClearPool, such as the one from OnDestroy after a
                // manual call, skips this block.
                m_isAutoRecycle = false;
            }
        }

        void OnDestroy()
        {
            // Pooled instances are destroyed together with the pool component.
            ClearPool();
        }

        //----------------------------------------------------------------------
        // Auto pool or destroy
        //----------------------------------------------------------------------
        public static void DestroyOrRecycle(GameObject p_gameObject)
        {
            // Check if object is from pool
            PoolLink pl = p_gameObject.GetComponent<PoolLink>();
            // Objects that no ObjectPool created have no PoolLink, so they are destroyed instead
            // of pooled.
            if (pl == null)
            {
                if (Debug.isDebugBuild)
                {
                    Trace.TLogWarning(k_tag, "Warning '{0}' is Destroy and not Recycle !", p_gameObject.name);
                }
                GameObject.Destroy(p_gameObject);
            }
            else
            {
                pl.Recycle();
            }
        }
    }
}
