using torneTec.SystemDesk.ComponentFoundation;

// This is a generated file. Please don't change its content!
namespace torneTec.SystemDesk.Components
{
  /// <summary>
  /// Provides access methods to AutosarSerializerComponent.
  /// </summary>
  public partial class AutosarSerializerComponentAccess
  {
  }
}
