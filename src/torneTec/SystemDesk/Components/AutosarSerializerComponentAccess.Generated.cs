// generated part
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.AutosarSerializer;

namespace torneTec.SystemDesk.Components
{
  public partial class AutosarSerializerComponentAccess
  {
    /// <summary>
    /// Gets the AUTOSAR serializer as published by <see cref="AutosarSerializerComponent"/>,
    /// or null before the component has published its part.
    /// </summary>
    public static IAutosarSerializer AutosarSerializer => ComponentRegistry.TryGet<IAutosarSerializer>();
  }
}
