using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Brironix.CloudFactory.Shared.GUI
{
  public class ViewModelBase : INotifyPropertyChanged
  {
    private string[] PublicProperties { get; set; }

    public event PropertyChangedEventHandler PropertyChanged = (PropertyChangedEventHandler) ((sender, args) => { });

    protected void RaisePropertyChangedForAllProperties()
    {
      if (this.PublicProperties == null)
        this.PublicProperties = ((object) this).GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Select<PropertyInfo, string>((System.Func<PropertyInfo, string>) (property => property.Name)).ToArray<string>();
      this.RaisePropertyChanged(this.PublicProperties);
    }

    protected void RaisePropertyChanged(params string[] propertyNames)
    {
      foreach (string propertyName in propertyNames)
        this.PropertyChanged((object) this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
