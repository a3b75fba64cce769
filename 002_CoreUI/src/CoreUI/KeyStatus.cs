/*
 * A WinForms control that records which keys are held, keeping each key code once in a list while
 * it is down, and raises OnKeyDownEvent on every key-down, repeats included. Key-up removes the
 * code and losing focus clears the list. Arrow keys are caught in PreProcessMessage and passed
 * straight to OnKeyDown and OnKeyUp. Callers read the state through GetDownKeys,
 * GetDownKeysToString or IsDown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
    public class KeyStatus : Control
    {
        public delegate void KeyEvent(KeyEventArgs e);

        public RenderTimer Timer;
        
        public event KeyEvent OnKeyDownEvent;
        /// <summary>
        /// Holds each held key at most once, in the order first pressed.
        /// </summary>
        private List<Keys> downKeys = new List<Keys>();

        public KeyStatus(){
            Timer = new RenderTimer();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A held key sends repeated key-downs; this scan stops duplicates in the list, but the
            // event still fires each time.
            bool isRepeat = false;
            foreach (Keys k in downKeys)
            {
                if (k == e.KeyCode)
                {
                    isRepeat = true;
                    break;
                }
            }

            if (!isRepeat)
                downKeys.Add(e.KeyCode);

            if (OnKeyDownEvent != null)
                this.OnKeyDownEvent(e);

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Remove drops only one match per call, so the loop repeats until none is left.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            while (downKeys.Remove(e.KeyCode)) ;

            base.OnKeyUp(e);
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            if (msg.Msg != 0x0100 && msg.Msg != 0x0101 && msg.Msg != 0x0102)
                return base.PreProcessMessage(ref msg);

            switch ((Keys)msg.WParam.ToInt32())
            {
                case Keys.Right:
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                    if (msg.Msg == 0x0100)//WM_KEYDOWN
                        this.OnKeyDown(new KeyEventArgs((Keys)msg.WParam.ToInt32()));
                    if (msg.Msg == 0x0101)//WM_KEYUP
                        this.OnKeyUp(new KeyEventArgs((Keys)msg.WParam.ToInt32()));

                    // Arrow keys send no character message; these codes are ordinary characters.
                    if (msg.Msg == 0x0102)//WM_CHAR
                        return base.PreProcessMessage(ref msg);

                    // Returning true ends handling of an arrow key-down or key-up here, after it
                    // has already been delivered to OnKeyDown or OnKeyUp.
                    msg.Result = (IntPtr)1;
                    return true;
                default:
                    break;
            }

            return base.PreProcessMessage(ref msg);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // A key released while another window has focus sends no key-up here, so without this
            // it would stay listed as down.
            this.downKeys.RemoveRange(0, this.downKeys.Count);
            base.OnLostFocus(e);
        }

        public Keys[] GetDownKeys()
        {
            // Returns a copy, so callers cannot change the tracked list.
            Keys[] val = new Keys[downKeys.Count];
            for(int i=0;i<val.Length;i++)
                val[i] = downKeys[i];

            return val;
        }

        public string GetDownKeysToString()
        {
            string val = "";
            for (int i = 0; i < downKeys.Count; i++)
            {
                val += downKeys[i].ToString();
                if (i + 1 >= downKeys.Count)
                    continue;

                // Names are joined by a null character with none after the last, so A then B gives
                // "A\0B"; an empty list gives "".
                val += "\0";
            }

            return val;
        }

        public bool IsDown(Keys Keys)
        {
            bool b = false;
            foreach (Keys k in downKeys)
            {
                if (k != Keys)
                    continue;

                b = true;
                break;
            }

            return b;
        }
    }
}
