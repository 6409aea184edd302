/*
 * Lets a pooled GameObject return itself to the pool that created it.
 */
using UnityEngine;

namespace SolraRix
{
    public class PoolLink : MonoBehaviour
    {
        public ObjectPool m_pool;

        public void Recycle()
        {
            m_pool.Recycle(this.gameObject);
        }
    }
}
