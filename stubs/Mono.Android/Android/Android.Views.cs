// Stand-in for Android.Views and Android.Widget: key events, and the plain views a screen is built of.
// A view's ContentDescription is what an accessibility service, or the stand-in host as the user,
// finds it by.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum Keycode
    {
        F12 = 142,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        /// <summary>
        /// Always 0 in this stub; Android counts up the repeated down events of a key that is held.
        /// </summary>
        public int RepeatCount => 0;
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }

        public string ContentDescription { get; set; }

        /// <summary>
        /// Always false in this stub, which keeps no click listener; Android calls the view's click
        /// listener and returns true where one was set.
        /// </summary>
        public virtual bool PerformClick()
        {
            return false;
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index)
        {
            return children[index];
        }

        public virtual void AddView(View child)
        {
            children.Add(child);
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public Orientation Orientation { get; set; }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }
    }

    public abstract class CompoundButton : TextView
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        /// <summary>
        /// Returns true in every case here; Android toggles and then returns what View.performClick
        /// gives, which is true only where a click listener ran.
        /// </summary>
        public override bool PerformClick()
        {
            Toggle();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }

    /// <summary>A click checks it; only another button of its group unchecks it.</summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public override void Toggle()
        {
            Checked = true;
        }
    }

    /// <summary>Keeps at most one of its radio buttons checked.</summary>
    public class RadioGroup : LinearLayout
    {
        readonly List<RadioButton> buttons = new List<RadioButton>();

        public RadioGroup(Context context) : base(context)
        {
        }

        public override void AddView(View child)
        {
            base.AddView(child);
            if (child is not RadioButton button)
                return;
            buttons.Add(button);
            button.CheckedChange += (sender, e) =>
            {
                if (e.IsChecked)
                    buttons.ForEach(b => b.Checked = b == button);
            };
        }
    }
}
