/*
 * Wraps MyMessageBox in static Show methods shaped like the standard MessageBox ones. Each method
 * builds the dialog, shows it modally and returns the MessageBoxResult the dialog holds once it
 * closes. Unless an owner is passed in, Vars.MainWindow owns the dialog, so the dialog stays above
 * that window. The ShowOK, ShowOKCancel, ShowYesNo and ShowYesNoCancel families fix the button set
 * and let the caller relabel each button. Their overloads that take an icon pass it through as
 * well.
 */
using System.Windows;

namespace TomatoClock
{
    public static class CustomMessageBox
    {
        #region Show
        /// <summary>
        /// ShowDialog blocks the caller until the dialog closes, so Result is read only after the
        /// user has chosen.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText) { Owner = Vars.MainWindow };
            msg.ShowDialog();
            return msg.Result;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption) { Owner = Vars.MainWindow };
            msg.ShowDialog();
            return msg.Result;
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            // The initializer first sets Vars.MainWindow, and then the given owner replaces it, so
            // the passed window wins. A null owner leaves the dialog with no owner.
            MyMessageBox msg = new MyMessageBox(messageBoxText) { Owner = Vars.MainWindow };
            msg.Owner = owner;
            msg.ShowDialog();
            return msg.Result;
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption) { Owner = Vars.MainWindow };
            msg.Owner = owner;
            msg.ShowDialog();
            return msg.Result;
        }

        /// <summary>
        /// No label is overridden here, so the buttons carry whatever text MyMessageBox gives them
        /// for this button set.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, button) { Owner = Vars.MainWindow };
            msg.ShowDialog();
            return msg.Result;
        }
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, button, icon) { Owner = Vars.MainWindow };
            msg.ShowDialog();
            return msg.Result;
        }
        #endregion

        #region OK

        public static MessageBoxResult ShowOK(string messageBoxText, string caption, string okButtonText)
        {
            // The label is assigned after construction but before ShowDialog, so it is in place
            // when the dialog first appears.
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, MessageBoxButton.OK) { Owner = Vars.MainWindow };
            msg.OkButtonText = okButtonText;
            msg.ShowDialog();
            return msg.Result;
        }

        public static MessageBoxResult ShowOK(string messageBoxText, string caption, string okButtonText, MessageBoxImage icon)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, MessageBoxButton.OK, icon) { Owner = Vars.MainWindow };
            msg.OkButtonText = okButtonText;
            msg.ShowDialog();
            return msg.Result;
        }
        #endregion
        #region OKCancel
        public static MessageBoxResult ShowOKCancel(string messageBoxText, string caption, string okButtonText, string cancelButtonText)
        {
            // Only the labels differ from Show with MessageBoxButton.OKCancel; the button set
            // passed to the dialog is the same.
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, MessageBoxButton.OKCancel) { Owner = Vars.MainWindow };
            msg.OkButtonText = okButtonText;
            msg.CancelButtonText = cancelButtonText;
            msg.ShowDialog();
            return msg.Result;
        }

        public static MessageBoxResult ShowOKCancel(string messageBoxText, string caption, string okButtonText, string cancelButtonText, MessageBoxImage icon)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, MessageBoxButton.OKCancel, icon) { Owner = Vars.MainWindow };
            msg.OkButtonText = okButtonText;
            msg.CancelButtonText = cancelButtonText;
            msg.ShowDialog();
            return msg.Result;
        }
        #endregion

        #region YesNo
        /// <summary>
        /// Same pattern as ShowOKCancel, with the Yes and No buttons relabelled.
        /// </summary>
        public static MessageBoxResult ShowYesNo(string messageBoxText, string caption, string yesButtonText, string noButtonText)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, MessageBoxButton.YesNo) { Owner = Vars.MainWindow };
            msg.YesButtonText = yesButtonText;
            msg.NoButtonText = noButtonText;
            msg.ShowDialog();
            return msg.Result;
        }

        public static MessageBoxResult ShowYesNo(string messageBoxText, string caption, string yesButtonText, string noButtonText, MessageBoxImage icon)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, MessageBoxButton.YesNo, icon) { Owner = Vars.MainWindow };
            msg.YesButtonText = yesButtonText;
            msg.NoButtonText = noButtonText;
            msg.ShowDialog();
            return msg.Result;
        }
        #endregion
        #region YesNoCancel
        /// <summary>
        /// Three labels for three buttons. Each one is handed to MyMessageBox exactly as given,
        /// including null.
        /// </summary>
        public static MessageBoxResult ShowYesNoCancel(string messageBoxText, string caption, string yesButtonText, string noButtonText, string cancelButtonText)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, MessageBoxButton.YesNoCancel) { Owner = Vars.MainWindow };
            msg.YesButtonText = yesButtonText;
            msg.NoButtonText = noButtonText;
            msg.CancelButtonText = cancelButtonText;
            msg.ShowDialog();
            return msg.Result;
        }

        public static MessageBoxResult ShowYesNoCancel(string messageBoxText, string caption, string yesButtonText, string noButtonText, string cancelButtonText, MessageBoxImage icon)
        {
            MyMessageBox msg = new MyMessageBox(messageBoxText, caption, MessageBoxButton.YesNoCancel, icon) { Owner = Vars.MainWindow };
            msg.YesButtonText = yesButtonText;
            msg.NoButtonText = noButtonText;
            msg.CancelButtonText = cancelButtonText;
            msg.ShowDialog();
            return msg.Result;
        }
        #endregion
    }
}
