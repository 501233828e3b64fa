/*
 * Fixed set of login window colour schemes; the private constructors mean hosts can only pick one
 * of the three static instances.
 */
namespace Brironix.CloudFactory.Shared.GUI
{
    public class LoginWindowColorScheme
    {
        internal string MainColor { get; }
        internal string ForgotPasswordLinkColor { get; }

        /// <summary>
        /// Chains to the one-colour constructor, then overrides its default link colour.
        /// </summary>
        private LoginWindowColorScheme(string mainColor, string forgotPasswordLinkColor)
            : this(mainColor)
        {
            ForgotPasswordLinkColor = forgotPasswordLinkColor;
        }

        private LoginWindowColorScheme(string mainColor)
        {
            MainColor = mainColor;
            ForgotPasswordLinkColor = "#F0EDE0";
        }

        public static LoginWindowColorScheme Blue { get; } = new LoginWindowColorScheme("#12C3F4");

        public static LoginWindowColorScheme Orange { get; } = new LoginWindowColorScheme("#F58220");

        /// <summary>
        /// Green uses "#FFFFFF" for the forgot-password link; Blue and Orange keep the default
        /// "#F0EDE0".
        /// </summary>
        public static LoginWindowColorScheme Green { get; } = new LoginWindowColorScheme("#A3D183", "#FFFFFF");
    }
}
