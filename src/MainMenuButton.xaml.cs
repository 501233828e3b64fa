/*
 * WPF user control that exposes an enabled icon, a disabled icon, text and a command as dependency
 * properties, so markup can bind and style them. Each CLR property only wraps GetValue and
 * SetValue on its registered property and holds no backing field, so values set through bindings,
 * styles or code all go through the property system.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Brironix.CloudFactory.Shared.GUI
{
  public partial class MainMenuButton : UserControl
  {
    /// <summary>
    /// Registered without metadata, so the default is null and no change callback runs; the name
    /// from nameof must match the CLR wrapper for XAML to resolve it.
    /// </summary>
    private static DependencyProperty EnabledIconDependencyProperty { get; } = DependencyProperty.Register(nameof (EnabledIcon), typeof (ImageSource), typeof (MainMenuButton));

    public ImageSource EnabledIcon
    {
      get => (ImageSource) this.GetValue(MainMenuButton.EnabledIconDependencyProperty);
      set => this.SetValue(MainMenuButton.EnabledIconDependencyProperty, value);
    }

    private static DependencyProperty DisabledIconDependencyProperty { get; } = DependencyProperty.Register(nameof (DisabledIcon), typeof (ImageSource), typeof (MainMenuButton));

    public ImageSource DisabledIcon
    {
      get => (ImageSource) this.GetValue(MainMenuButton.DisabledIconDependencyProperty);
      set => this.SetValue(MainMenuButton.DisabledIconDependencyProperty, value);
    }

    private static DependencyProperty TextDependencyProperty { get; } = DependencyProperty.Register(nameof (Text), typeof (string), typeof (MainMenuButton));

    public string Text
    {
      get => (string) this.GetValue(MainMenuButton.TextDependencyProperty);
      set => this.SetValue(MainMenuButton.TextDependencyProperty, value);
    }

    private static DependencyProperty CommandDependencyProperty { get; } = DependencyProperty.Register(nameof (Command), typeof (ICommand), typeof (MainMenuButton));

    public ICommand Command
    {
      get => (ICommand) this.GetValue(MainMenuButton.CommandDependencyProperty);
      set => this.SetValue(MainMenuButton.CommandDependencyProperty, value);
    }

    /// <summary>
    /// InitializeComponent loads the control's markup, which must run before the control is used.
    /// </summary>
    public MainMenuButton() => this.InitializeComponent();
  }
}
