/*
 * Kinds of outcome that WebRequestResult carries.
 */
namespace Brironix.CloudFactory.Shared.GUI
{
  internal enum WebRequestResultType
  {
    Success,
    NonSuccessStatusCode,
    RequestFailed,
  }
}
