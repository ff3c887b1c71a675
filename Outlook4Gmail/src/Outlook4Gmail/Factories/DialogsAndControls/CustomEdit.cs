/*
 * A TextBox that sets Edited on its first text change and reports Return and Escape through the
 * ReturnPressed and EscPressed delegates instead of normal key handling. Return, Tab and Escape
 * are kept from the base key handlers.
 */
using System;
using System.Windows.Forms;

namespace Outlook4Gmail.Factories.DialogsAndControls
{
    class CustomEdit : TextBox
    {
        public bool Edited;
        public EventHandler ReturnPressed;
        public EventHandler EscPressed;

        public CustomEdit()
        {
            Edited = false;
        }

        protected override void OnTextChanged(EventArgs args)
        {
            if (!Edited)
            {
                Edited = true;
            }

            base.OnTextChanged(args);
        }

        /// <summary>
        /// Return and Escape call their delegate, with null EventArgs, only when one is set. Tab is
        /// ignored, and every other key goes to the base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (ReturnPressed != null)
                    ReturnPressed(this, null);
            }
            else
            {
                if (e.KeyCode == Keys.Tab)
                {
                    return;
                }
                else
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        if (EscPressed != null) EscPressed(this, null);
                    }
                    else
                        base.OnKeyDown(e);
                }
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Escape)
                base.OnKeyUp(e);
        }

        /// <summary>
        /// The dialog-key query is answered with a fixed result. 0x0102 messages carrying one of
        /// the three listed WParam values return zero. Both cases skip the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x87)//Code for defining if its a dialog key
            {
                m.Result = ((IntPtr)(0x0004));
                return;
            }
            else
            {
                if (m.Msg == 0x0102)
                {
                 
                    if (m.WParam == ((IntPtr)0x000D) || m.WParam == ((IntPtr)0x0009) || m.WParam == ((IntPtr)0x001B))
                    {
                        m.Result = IntPtr.Zero;
                        return;
                    }
                }
            }

            base.WndProc(ref m);
        }
    }
}
