/*
 * Wraps a MyMessageBox window behind static methods shaped like the WPF MessageBox.Show family.
 * Each method builds a new window from the text, caption, button set and icon it is given,
 * optionally sets an owner and custom button labels, shows it modally with ShowDialog, and returns
 * the window's Result once it closes. Every call blocks until the user dismisses the dialog, and
 * no window is reused between calls.
 */
using TomatoClock;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace PersonalIncomeTaxDataBackup
{
    public static class CustomMessageBox
    {

        public static MessageBoxResult Show(string messageBoxText)
        {
            // Text-only form: caption, buttons and icon are left to whatever the one-argument
            // MyMessageBox constructor sets.
            MyMessageBox win = new MyMessageBox(messageBoxText);
            win.ShowDialog();
            // Result is read after ShowDialog returns, when the user has closed the window.
            return win.Result;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            MyMessageBox win = new MyMessageBox(messageBoxText, caption);
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            MyMessageBox win = new MyMessageBox(messageBoxText);
            // Owner must be set before ShowDialog, since that call blocks; with an owner the
            // dialog stays above that window.
            win.Owner = owner;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            MyMessageBox win = new MyMessageBox(messageBoxText, caption);
            win.Owner = owner;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            // No owner is set here, so the dialog is not tied to any particular window.
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, button);
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, button, icon);
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult ShowOK(string messageBoxText, string caption, string okButtonText)
        {
            // The ShowOK methods fix the buttons to OK and relabel only that one button.
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, MessageBoxButton.OK);
            // The label is assigned before ShowDialog so the new text is already in place when the
            // window appears.
            win.OkButtonText = okButtonText;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult ShowOK(string messageBoxText, string caption, string okButtonText, MessageBoxImage icon)
        {
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, MessageBoxButton.OK, icon);
            win.OkButtonText = okButtonText;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult ShowOKCancel(string messageBoxText, string caption, string okButtonText, string cancelButtonText)
        {
            // OKCancel relabels both of its buttons; the Yes and No labels are not touched because
            // those buttons are not in this set.
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, MessageBoxButton.OKCancel);
            win.OkButtonText = okButtonText;
            win.CancelButtonText = cancelButtonText;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult ShowOKCancel(string messageBoxText, string caption, string okButtonText, string cancelButtonText, MessageBoxImage icon)
        {
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, MessageBoxButton.OKCancel, icon);
            win.OkButtonText = okButtonText;
            win.CancelButtonText = cancelButtonText;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult ShowYesNo(string messageBoxText, string caption, string yesButtonText, string noButtonText)
        {
            // YesNo sets only the Yes and No labels, matching MessageBoxButton.YesNo.
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, MessageBoxButton.YesNo);
            win.YesButtonText = yesButtonText;
            win.NoButtonText = noButtonText;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult ShowYesNo(string messageBoxText, string caption, string yesButtonText, string noButtonText, MessageBoxImage icon)
        {
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, MessageBoxButton.YesNo, icon);
            win.YesButtonText = yesButtonText;
            win.NoButtonText = noButtonText;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult ShowYesNoCancel(string messageBoxText, string caption, string yesButtonText, string noButtonText, string cancelButtonText)
        {
            // YesNoCancel is the only button set here that needs three labels.
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, MessageBoxButton.YesNoCancel);
            win.YesButtonText = yesButtonText;
            win.NoButtonText = noButtonText;
            win.CancelButtonText = cancelButtonText;
            win.ShowDialog();
            return win.Result;
        }

        public static MessageBoxResult ShowYesNoCancel(string messageBoxText, string caption, string yesButtonText, string noButtonText, string cancelButtonText, MessageBoxImage icon)
        {
            // Same as above with an icon passed to the constructor; the caller compares the
            // returned MessageBoxResult, such as Yes, No or Cancel, to see which button was
            // chosen.
            MyMessageBox win = new MyMessageBox(messageBoxText, caption, MessageBoxButton.YesNoCancel, icon);
            win.YesButtonText = yesButtonText;
            win.NoButtonText = noButtonText;
            win.CancelButtonText = cancelButtonText;
            win.ShowDialog();
            return win.Result;
        }
    }
}
