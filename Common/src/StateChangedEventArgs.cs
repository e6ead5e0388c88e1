using System;

namespace Common
{
    public class StateChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets the value before the change. 
        /// </summary>
        public T OldValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the value after the change.
        /// </summary>
        public T NewValue
        {
            get;
            // Publicly settable, so one handler can change what later handlers see. Setting it
            // does not change the stored state.
            set;
        }

        /// <summary>
        /// Creates a new instance of the StateChangedEventArgs object.
        /// </summary>
        /// <param name="oldValue">value of the variable before change.</param>
        /// <param name="newValue">value of the variable after the change.</param>
        public StateChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

    }
}
