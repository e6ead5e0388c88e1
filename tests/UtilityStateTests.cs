/*
 * Checks the notifications of the UtilityState singleton. Each of its three bool properties raises
 * only its own event, after the new value is stored. Handlers get OldValue and NewValue, and
 * IsDirty becomes true only when a value actually changes. Handlers share one args object, so a
 * change made by one handler reaches later handlers but never the stored value. Every handler is
 * removed in finally, because the instance outlives each test.
 */
using System;
using System.Collections.Generic;
using Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The UtilityState instance is shared by all tests: each check reads the current value
    /// before setting and assumes no default.
    /// </summary>
    public class UtilityStateTests
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so these fields start fresh in each test
        /// and are filled by Record.
        /// </summary>
        private readonly List<string> m_raised = new List<string>();
        private StateChangedEventArgs<bool> m_args;
        private bool m_readInHandler;

        [Fact]
        public void EachPropertyRaisesOnlyItsOwnEventAfterTheWrite()
        {
            UtilityState state = UtilityState.GetInstance();
            // GetInstance returns the same object each time, which is why state carries over
            // between tests.
            Assert.Same(state, UtilityState.GetInstance());

            // Each handler reads its own property. m_readInHandler then shows whether the write
            // had already taken effect when the event fired.
            EventHandler<StateChangedEventArgs<bool>> program = (s, e) => Record("Program", e, state.ProgramEnabled);
            EventHandler<StateChangedEventArgs<bool>> deviceInfo = (s, e) => Record("DeviceInfo", e, state.DeviceInfoSaved);
            EventHandler<StateChangedEventArgs<bool>> wipe = (s, e) => Record("Wipe", e, state.WipeEnabled);
            state.EnableProgramChanged += program;
            state.DeviceInfoSavedChanged += deviceInfo;
            state.EnableWipeChanged += wipe;
            try
            {
                // Each call demands exactly one recorded name, so a setter that also raised
                // another property's event would fail here.
                AssertToggleRaises("Program", () => state.ProgramEnabled, v => state.ProgramEnabled = v);
                AssertToggleRaises("DeviceInfo", () => state.DeviceInfoSaved, v => state.DeviceInfoSaved = v);
                AssertToggleRaises("Wipe", () => state.WipeEnabled, v => state.WipeEnabled = v);
            }
            finally
            {
                state.EnableProgramChanged -= program;
                state.DeviceInfoSavedChanged -= deviceInfo;
                state.EnableWipeChanged -= wipe;
            }
        }

        [Fact]
        public void HandlerChangingNewValueIsSeenByLaterHandlersButNotStored()
        {
            UtilityState state = UtilityState.GetInstance();
            // The value already held is assigned, so this test leaves IsDirty as it was.
            bool assigned = state.WipeEnabled;
            bool dirty = state.IsDirty;
            bool? seenLater = null;
            // Delegates run in subscription order, so this flip happens before later reads
            // NewValue.
            EventHandler<StateChangedEventArgs<bool>> first = (s, e) => e.NewValue = !e.NewValue;
            EventHandler<StateChangedEventArgs<bool>> later = (s, e) => seenLater = e.NewValue;
            state.EnableWipeChanged += first;
            state.EnableWipeChanged += later;
            try
            {
                state.WipeEnabled = assigned;
            }
            finally
            {
                state.EnableWipeChanged -= first;
                state.EnableWipeChanged -= later;
            }
            // The flipped value reached the later handler, yet the property keeps the assigned
            // value.
            Assert.Equal(!assigned, seenLater);
            Assert.Equal(assigned, state.WipeEnabled);
            Assert.Equal(dirty, state.IsDirty);
        }

        private void Record(string name, StateChangedEventArgs<bool> e, bool current)
        {
            m_raised.Add(name);
            m_args = e;
            m_readInHandler = current;
        }

        /// <summary>
        /// Assigns the current value, then its opposite, so the property ends up flipped. For
        /// example, with old false: set(false) raises once with NewValue false, and IsDirty is
        /// unchanged. Then set(true) raises once with OldValue false and NewValue true, the handler
        /// reads true, and IsDirty becomes true.
        /// </summary>
        private void AssertToggleRaises(string name, Func<bool> get, Action<bool> set)
        {
            UtilityState state = UtilityState.GetInstance();
            bool old = get();
            bool dirty = state.IsDirty;
            m_raised.Clear();
            set(old);
            // Every assignment notifies, but one of the value already held leaves IsDirty as it was.
            Assert.Equal(new[] { name }, m_raised);
            Assert.Equal(old, m_args.NewValue);
            Assert.Equal(dirty, state.IsDirty);

            // m_raised is cleared again so the second phase counts only its own raise.
            m_raised.Clear();
            set(!old);
            Assert.Equal(new[] { name }, m_raised);
            Assert.Equal(old, m_args.OldValue);
            Assert.Equal(!old, m_args.NewValue);
            Assert.Equal(!old, m_readInHandler);
            Assert.True(state.IsDirty);
        }
    }
}
