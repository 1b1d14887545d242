/*
 * Ties a batch update to a using block: the constructor begins the update on the given object, and
 * disposal ends it with the overload that carries events and user data when those were supplied.
 * An object that does not implement IBatchUpdateable makes both steps do nothing.
 */
using System;


namespace Xceed.FileSystem
{
    // Used as a "using" block to auto-begin/end batch update
    public class AutoBatchUpdate : System.MarshalByRefObject, IDisposable
    {
        private IBatchUpdateable m_batchUpdateable;
        private FileSystemEvents m_events;
        private object m_userData;

        public AutoBatchUpdate( object batchUpdateable )
        {
            m_batchUpdateable = batchUpdateable as IBatchUpdateable;
            if( m_batchUpdateable != null )
                m_batchUpdateable.BeginUpdate();
        }

        public AutoBatchUpdate( object batchUpdateable, FileSystemEvents events, object userData )
        {
            if( events == null )
                throw new ArgumentNullException( "events" );

            m_batchUpdateable = batchUpdateable as IBatchUpdateable;
            m_events = events;
            m_userData = userData;
            if( m_batchUpdateable != null )
                m_batchUpdateable.BeginUpdate( events, userData );
        }

        /// <summary>
        /// m_events is null only after the one-argument constructor, so the EndUpdate form always
        /// matches the BeginUpdate form used at construction.
        /// </summary>
        void IDisposable.Dispose()
        {
            if( m_batchUpdateable != null )
            {
                if( m_events == null )
                {
                    m_batchUpdateable.EndUpdate();
                }
                else
                {
                    m_batchUpdateable.EndUpdate( m_events, m_userData );
                }
            }
        }
    } // AutoBatchUpdate
}
