/*
 * A list used as a first-in first-out queue, with every access guarded by one mutex: insert
 * appends at the end and remove takes index 0. A Mutex belongs to the thread that acquired it, so
 * each method waits and releases on the same thread.
 */
using System.Collections.Generic;

namespace GartaRio.Utils
{
    class ConcurrentList<T>
    {
        private List<T> m_list;
        /// <summary>
        /// Unnamed, so it is local to this process. A thread that already holds it can wait on it
        /// again.
        /// </summary>
        private System.Threading.Mutex m_lock;
        public ConcurrentList()
        {
            this.m_list = new List<T>();
            this.m_lock = new System.Threading.Mutex();
        }

        public void insert(T obj)
        {
            try
            {
                this.m_lock.WaitOne();
                this.m_list.Add(obj);
                this.m_lock.ReleaseMutex();
            }
            catch { }
        }

        public void clear()
        {
            this.m_lock.WaitOne();
            try
            {
                this.m_list.Clear();
            }
            finally
            {
                this.m_lock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Takes the oldest item, giving first-in first-out order. The caller must check getSize
        /// first, since an empty list throws; the mutex is released either way.
        /// </summary>
        public T remove()
        {
            
            this.m_lock.WaitOne();
            try
            {
                T obj = this.m_list[0];
                // RemoveAt(0) shifts every remaining item down, so each removal costs time in
                // proportion to the count.
                this.m_list.RemoveAt(0);
                return obj;
            }
            finally
            {
                this.m_lock.ReleaseMutex();
            }
        }

        public int getSize()
        {
            
            // The count is a snapshot that can change once the lock is released. With several
            // removing threads, a nonzero getSize does not promise that remove will find an item.
            this.m_lock.WaitOne();
            int size = this.m_list.Count;
            this.m_lock.ReleaseMutex();
            return size;
        }

      
    }
}
