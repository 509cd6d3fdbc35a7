using System;
using System.Collections.Generic;

namespace FTKLog
{

    /// <summary>
    ///     Class used to capture the state of the game during play;
    ///     in the end, the captured info will be send with bug reports so
    ///     that the game state can be reproduced by the playtest team.
    /// </summary>
    public class GameLogger
	{
        /// <summary>
        ///     Reference to a singleton log that contains all game info that does not fit within
        ///     the context of any particular part of a combat sequence; e.g. the log will record
        ///     the start of the game, when the player enters the editor, etc.
        /// </summary>
        private GameLogEntryBase m_StaticLog;

        /// <summary>
        ///     List containing each log entry; log entries are sorted chronologically based
        ///     on the time that the entry was initially started.
        /// </summary>
        private List<GameLogEntryBase> m_Log;

        /// <summary>
        ///     Log entry that is currently capturing new events as they occur; this aims to
        ///     be the newest log entry.
        /// </summary>
        private GameLogEntryBase m_ActiveLogEntry;

        /// <summary>
        ///     The maximum number of logs that may exist at any one time
        ///     (static log not included).
        /// </summary>
        private readonly uint m_MaxLogEntries;

        #region Constructor

        public GameLogger( uint _maxLogEntries )
        {
            // Only m_Log is capped; the static log grows without limit.
            m_Log = new List<GameLogEntryBase>();
            m_StaticLog = new StaticLogEntry( LogGroup.Combat );

            m_MaxLogEntries = _maxLogEntries;
        }

        #endregion

        public void AddToStaticLog( string _event )
        {
            m_StaticLog.AddLogEntryEvent( _event );
        }

        /// <summary>
        ///     Adds a new log to the log list.
        /// </summary>
        /// <param name="_new"></param>
        public void AddNewLogEntry( GameLogEntryBase _new )
        {
            // -- If there was previously another log entry then close it
            CompleteActiveLogEntry();
            // -- If there was another log, then set our new log index
            // -- to be one greater than the previous
            _new.m_LogIndex = ActiveLogEntry != null ? ( ActiveLogEntry.m_LogIndex + 1 ) : 0;

            // -- Now that the new log entry has an indetifer, add it to the log list
            m_Log.Add( _new );

            // -- Save this instance as our current log
            m_ActiveLogEntry = _new;

            // -- Check to ensure that we're not over allocating logger space
            if( m_MaxLogEntries > 0 && m_Log.Count > m_MaxLogEntries )
            {
                m_Log.RemoveAt( 0 );
            }
        }

        /// <summary>
        ///     Add an event to the Active log.
        /// </summary>
        /// <param name="_event">The event that has just happened in the game.</param>
        public void AddEventToActiveLogEntry( string _event )
        {
            if( ActiveLogEntry != null )
            {
                ActiveLogEntry.AddLogEntryEvent( _event );
            }
        }

        /// <summary>
        ///     Should be called upon completion of a log entry;
        ///     This deals with performing actions specific
        ///     to any complete log entry.
        /// </summary>
        private void CompleteActiveLogEntry()
        {
            if( ActiveLogEntry == null )
            {
                // -- If there is no current log then we just don't have to do anything
                // -- it is valid to try and complete a log that does not exist
                return;
            }

            if( ActiveLogEntry.Complete )
            {
                // -- This should just be a precautionary measure
                // -- if any log is completed multiple times, something is wrong
                UnityEngine.Debug.Log( "Attempting to complete log entry #" +
                                       ActiveLogEntry.m_LogIndex +
                                       ", but it has already been completed!" );

                return;
            }
            else
            {
                ActiveLogEntry.CompleteLogEntry();
            }
        }

        /// <summary>
        ///     Return a reference to the active log (or null if there is no active log).
        /// </summary>
        public GameLogEntryBase ActiveLogEntry
        {
            get { return m_ActiveLogEntry; }
        }

        /// <summary>
        ///     Prints the captured log info to the Unity output console.
        /// </summary>
        public void PrintLogToOutput()
        {
            UnityEngine.Debug.Log( "STATIC LOG" );
            foreach( string _event in m_StaticLog.m_LogEntryEvents )
            {
                UnityEngine.Debug.Log( _event );
            }

            foreach( GameLogEntryBase _logEntry in m_Log )
            {
                UnityEngine.Debug.Log( "LOG #" + _logEntry.m_LogIndex );
                foreach( string _event in _logEntry.m_LogEntryEvents )
                {
                    UnityEngine.Debug.Log( _event );
                }
            }
        }

        public string SerializeLogInfo()
        {
            // Only m_Log is serialized; the static log and the JsonIgnore fields are left out.
            return Newtonsoft.Json.JsonConvert.SerializeObject( m_Log );
        }
    }

    public abstract class GameLogEntryBase
    {
        public List<string> m_LogEntryEvents = new List<string>();

        /// <summary>
        ///     Holds the initialized value for the logs group; logs are assigned groups
        ///     to detect the type of action that this log encompasses; log groups ALSO
        ///     determine the CONTEXT of the log.
        /// </summary>
        public string m_LogGroup;

        public int m_LogIndex;

        /// <summary>
        ///     When complete is set to false, the log will be in a
        ///     state where it will seamlessly record event logs, when
        ///     complete is set to true, the system will look to the next
        ///     log to dump info to, or until it encounters further logs.
        ///
        ///     This property should never be implicitly set.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool Complete { get { return m_Complete; } }
        private bool m_Complete;

        public GameLogEntryBase( LogGroup _group )
        {
            m_LogGroup = _group.ToString();
        }

        public void AddLogEntryEvent( string _event )
        {
            m_LogEntryEvents.Add( _event );
        }

        /// <summary>
        ///     To be called when the active log entry is complete;
        /// </summary>
        public virtual void CompleteLogEntry()
        {
            m_Complete = true;
        }
    }

    public sealed class StaticLogEntry : GameLogEntryBase
    {
        public StaticLogEntry( LogGroup _group ) : base( _group ) { }

        public override void CompleteLogEntry()
        {
            base.CompleteLogEntry();
        }
    }

    public sealed class CombatActionLogEntry : GameLogEntryBase
    {
        /// <summary>
        ///     Holds the lot time for when the log was started; assigned upon log creation.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DateTime m_Started;

        /// <summary>
        ///     Total time that this action took to complete; is not assigned until the
        ///     log entry has finished.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public TimeSpan m_TotalTime = new TimeSpan();

        public CombatActionLogEntry( LogGroup _group ) : base( _group )
        {
            m_Started = DateTime.Now;
        }

        public override void CompleteLogEntry()
        {
            base.CompleteLogEntry();
            // Measured with the local clock, so the duration depends on DateTime.Now.
            m_TotalTime = DateTime.Now.Subtract( m_Started );
        }
    }
}
