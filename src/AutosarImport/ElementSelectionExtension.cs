using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    /// <summary>
    /// Provides extension methods for a list of <see cref="ElementSelection"/>s.
    /// </summary>
    public static class ElementSelectionExtension
    {
        /// <summary>
        /// Adds the references <see cref="ElementSelection"/>s of all parent elements.
        /// </summary>
        /// <param name="selectedElements">The list of selected elements which shoudl be completed.</param>
        public static void AddParentElements(this List<ElementSelection> selectedElements)
        {
            // Parents are collected here and added after the loop, because adding to
            // selectedElements while it is being enumerated would throw.
            var newSelections = new List<ElementSelection>();

            foreach (var element in selectedElements)
            {
                string path = element.AutosarPath;

                // Strips one segment per pass until a single slash is left, e.g. "/A/B/C" adds
                // "/A/B" and then "/A". A path with no slash skips the loop.
                while(path.IndexOf('/') != path.LastIndexOf('/'))
                {
                    path = path.Substring(0, path.LastIndexOf('/'));
                    AddIfDoesNotExist(element, path, selectedElements, newSelections);
                }

                // The root "/" is added separately because the loop stops before reaching it.
                AddIfDoesNotExist(element, "/", selectedElements, newSelections);
            }


            selectedElements.AddRange(newSelections);
        }

        private static void AddIfDoesNotExist(ElementSelection childElement, string path, List<ElementSelection> selectedElements, List<ElementSelection> newSelections)
        {
            // Checks both lists so a parent shared by several children is added only once per
            // file.
            var doesItExist = selectedElements.Concat(newSelections)
                .Any(element =>  element.FileName == childElement.FileName && element.AutosarPath == path);

            if (!doesItExist)
                newSelections.Add(new ElementSelection(childElement.FileName, path));
        }
    }
}
