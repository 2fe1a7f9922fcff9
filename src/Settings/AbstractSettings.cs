/*
 * Base for serializer settings: construction captures the active project and its AUTOSAR root, and
 * ClearProjectReferences sets both back to null so the settings object no longer holds the
 * project.
 */
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Settings
{
  internal abstract class AbstractSettings
  {
    public IProject Project { get; set; }

    public IAutosar AutosarRoot { get; set; }

    /// <summary>
    /// The root is read from the project just assigned, so AutosarRoot always belongs to the
    /// project that was active at construction.
    /// </summary>
    protected AbstractSettings()
    {
      Project = ProjectManager.ActiveProject;
      AutosarRoot = Project.RootAUTOSAR.Value;
    }

    public virtual void ClearProjectReferences()
    {
      Project = null;
      AutosarRoot = null;
    }
  }
}
