/*
 * Base for view models that raise PropertyChanged for named properties, or for every public
 * instance property found by reflection.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Brironix.CloudFactory.Shared.GUI
{
  public class ViewModelBase : INotifyPropertyChanged
  {
    private string[] PublicProperties { get; set; }

    /// <summary>
    /// The no-op initial handler lets the raise methods invoke the event without a null check.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = (sender, args) => { };

    protected void RaisePropertyChangedForAllProperties()
    {
      // Reflection runs once per instance and uses the runtime type, so properties of derived
      // classes are included.
      if (this.PublicProperties == null)
        this.PublicProperties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(property => property.Name).ToArray();
      this.RaisePropertyChanged(this.PublicProperties);
    }

    protected void RaisePropertyChanged(params string[] propertyNames)
    {
      foreach (string propertyName in propertyNames)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
