/*
 * Makes a given project file the root's preferred one for the lifetime of a using block, then
 * restores the previous reference on Dispose.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling
{
   internal class TemporarilyPreferredAutosarProjectFile : System.IDisposable
   {
      private readonly IAutosar root;
      private readonly IAutosarProjectFile previouslyPreferred;
      public TemporarilyPreferredAutosarProjectFile(IAutosar root, IAutosarProjectFile autosarProjectFile)
      {
         this.root = root;
         // The earlier reference is saved before it is replaced, so Dispose can put it back even
         // if it was null.
         previouslyPreferred = root.PreferredAutosarProjectFileRef.Value;
         this.root.PreferredAutosarProjectFileRef.Set(autosarProjectFile);
      }

      public void Dispose()
      {
         root.PreferredAutosarProjectFileRef.Set(previouslyPreferred);
      }
   }
}
