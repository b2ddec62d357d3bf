/*
 * Attached properties that let a PasswordBox expose its content as a bindable SecureString. When
 * SecurePassword changes on a PasswordBox, a PasswordBehavior is created once for that box and
 * stored in the attached Behavior property. The behavior listens to PasswordChanged and writes the
 * box's current SecurePassword back into the attached property, so a binding on it sees each edit.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace Garvovex.Burn.UI.Common.Logic
{
    public static class Password
    {
        #region Static Fields

        /// <summary>
        /// One default instance, shared by every element that has not set the property.
        /// </summary>
        private static readonly SecureString _defaultSecureString = new SecureString();

        public static readonly DependencyProperty SecurePasswordProperty;

        public static readonly DependencyProperty BehaviorProperty;

        #endregion

        #region Constructors and Destructors

        static Password()
        {
            // This metadata does not set BindsTwoWayByDefault, so a binding must be declared
            // TwoWay for edits to reach its source.
            var metadata = new FrameworkPropertyMetadata(
                _defaultSecureString, OnPasswordChanged);

            SecurePasswordProperty =
                DependencyProperty.RegisterAttached("SecurePassword", typeof(SecureString), typeof(Password), metadata);

            // No metadata is given, so the default is null and GetBehavior returns null until
            // CreateBehavior stores a behavior.
            BehaviorProperty =
                DependencyProperty.RegisterAttached("Behavior", typeof(PasswordBehavior), typeof(Password), null);
        }

        #endregion

        #region Public Methods and Operators

        public static SecureString GetSecurePassword(DependencyObject dp)
        {
            return (SecureString)dp.GetValue(SecurePasswordProperty);
        }

        public static void SetSecurePassword(DependencyObject dp, SecureString value)
        {
            dp.SetValue(SecurePasswordProperty, value);
        }

        public static PasswordBehavior GetBehavior(DependencyObject dp)
        {
            return dp.GetValue(BehaviorProperty) as PasswordBehavior;
        }

        public static void SetBehavior(DependencyObject dp, PasswordBehavior value)
        {
            dp.SetValue(BehaviorProperty, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs only when the value actually changes, so the property must be set or bound to
        /// something other than the shared default before typing is tracked; elements other than
        /// PasswordBox are ignored.
        /// </summary>
        private static void OnPasswordChanged(
           DependencyObject owner, DependencyPropertyChangedEventArgs e)
        {
            var pwdBox = owner as PasswordBox;

            if (pwdBox == null)
            {
                return;
            }

            CreateBehavior(pwdBox);
        }

        private static void CreateBehavior(PasswordBox element)
        {
            // Reusing the stored behavior prevents a second PasswordChanged subscription when the
            // behavior's own write-back raises this callback again.
            var behavior = GetBehavior(element);
            if (behavior == null)
            {
                behavior = new PasswordBehavior(element);
                SetBehavior(element, behavior);
            }
        }
        #endregion
    }

    public class PasswordBehavior
    {
        #region Constructors and Destructors

        public PasswordBehavior(PasswordBox targetObject)
        {
            this.Owner = targetObject;
            targetObject.PasswordChanged += PasswordChanged;
        }

        #endregion

        #region Public Properties

        public FrameworkElement Owner { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Static handler, so it works from the sender rather than from Owner.
        /// </summary>
        private static void PasswordChanged(object sender, RoutedEventArgs e)
        {
            var pwdBox = sender as PasswordBox;
            if (pwdBox != null)
            {
                Password.SetSecurePassword(pwdBox, pwdBox.SecurePassword);
            }
        }

        #endregion
    }
}
