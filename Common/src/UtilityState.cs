using System;

namespace Common
{
    /// <summary>
    /// Singleton class for maintaining the state of the utility, since nothing in the 
    /// utility knows about the UI. 
    /// </summary>
    public class UtilityState
    {
        private static UtilityState m_instance;

        private bool m_enableProgram;
        private bool m_deviceInfoSaved;
        private bool m_enableWipe;

        public event EventHandler<StateChangedEventArgs<bool>> EnableProgramChanged;
        public event EventHandler<StateChangedEventArgs<bool>> DeviceInfoSavedChanged;
        public event EventHandler<StateChangedEventArgs<bool>> EnableWipeChanged;

        public bool ProgramEnabled
        {
            get
            {
                return m_enableProgram;
            }
            set
            {
                // Built before the field is overwritten so that OldValue holds the previous state.
                // Every assignment notifies, even one that leaves the value unchanged, and then
                // OldValue equals NewValue.
                StateChangedEventArgs<bool> args = new StateChangedEventArgs<bool>(m_enableProgram, value);

                // Only an assignment that changes the stored value marks the state dirty.
                IsDirty |= m_enableProgram != value;
                // set the new value
                m_enableProgram = value;

                // fire event if there is a subscriber
                if (EnableProgramChanged != null)
                {
                    // The field is already updated here, so a handler that reads ProgramEnabled
                    // sees the new value.
                    EnableProgramChanged(this, args);
                }
            }
        }

        public bool DeviceInfoSaved
        {
            get
            {
                return m_deviceInfoSaved;
            }
            set
            {
                // Same order as ProgramEnabled: the old value is captured before the write.
                StateChangedEventArgs<bool> args = new StateChangedEventArgs<bool>(m_deviceInfoSaved, value);

                IsDirty |= m_deviceInfoSaved != value;
                // set the new value
                m_deviceInfoSaved = value;

                // fire event if there is a subscriber
                if (DeviceInfoSavedChanged != null)
                {
                    DeviceInfoSavedChanged(this, args);
                }
            }
        }

        public bool WipeEnabled
        {
            get
            {
                return m_enableWipe;
            }
            set
            {
                // Same order as ProgramEnabled: the old value is captured before the write.
                StateChangedEventArgs<bool> args = new StateChangedEventArgs<bool>(m_enableWipe, value);

                IsDirty |= m_enableWipe != value;
                // set the new value
                m_enableWipe = value;

                // fire event if there is a subscriber
                if (EnableWipeChanged != null)
                {
                    EnableWipeChanged(this, args);
                }
            }
        }

        /// <summary>
        /// Flag to indicate if any value has changed.
        /// </summary>
        public bool IsDirty
        {
            get;
            private set;
        }

        /// <summary>
        /// Private, so GetInstance is the only way to get an instance.
        /// </summary>
        private UtilityState()
        {

        }

        public static UtilityState GetInstance()
        {
            if (m_instance == null)
            {
                // Created on the first call; every later call returns this same object.
                m_instance = new UtilityState();
            }

            return m_instance;
        }
        
    }
}
