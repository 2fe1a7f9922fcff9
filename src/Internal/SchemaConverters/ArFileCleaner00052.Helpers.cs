/*
 * Rewrites parts of an AUTOSAR XML tree in place during schema conversion and parses integer
 * literals. Each DEST rename and each rebuilt exclusive-area list is reported through
 * RegisterChange as a non-breaking change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
   internal partial class ArFileCleaner00052 : AbstractAutosar4SchemaConverter
   {
      #region private helper functions

      private void MapIdentifiableSubtypesEnumValueForDestAttribute(XElement subElement)
      {
         XAttribute destAttribute1 = subElement.AttributeNamed("DEST");
         // Both checks read the same attribute in turn, and a value renamed by the first no longer
         // matches the second, so at most one rewrite happens per call.
         if ((null != destAttribute1) && (destAttribute1.Value == "ECUC-SYMBOLIC-NAME-REFERENCE-DEF"))
         {
            RegisterChange(ChangeType.NonBreaking);
            destAttribute1.Value = @"ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF";
         }

         if ((null != destAttribute1) && (destAttribute1.Value == "ETHERNET-FRAME"))
         {
            RegisterChange(ChangeType.NonBreaking);
            destAttribute1.Value = @"GENERIC-ETHERNET-FRAME";
         }
      }

      private void ConvertExclusiveAreaReferences(XElement executableEntity, string refListName, string conditionalListName)
      {
         // If the conditional list already exists, the old plain list is dropped here, so the
         // block below finds nothing and changes nothing.
         if (null != executableEntity.ElementNamed(conditionalListName))
         {
            // lets just remove it
            RemoveElement(executableEntity.ElementNamed(refListName));
         }

         XElement refList = executableEntity.ElementNamed(refListName);
         if (null != refList)
         {
            RegisterChange(ChangeType.NonBreaking);
            XElement conditionalList = new XElement(XName.Get(conditionalListName, refList.Name.NamespaceName));
            refList.AddBeforeSelf(conditionalList);
            // ToList takes a snapshot because each child is moved during the loop. Calling Remove
            // before Add moves the same instance rather than letting Add copy a still-parented
            // element, so RenameElement acts on the node that is now in the tree.
            foreach (XElement node in refList.Elements().ToList())
            {
               XElement refConditional = new XElement(XName.Get("EXCLUSIVE-AREA-REF-CONDITIONAL", node.Name.NamespaceName));
               conditionalList.Add(refConditional);
               node.Remove();
               refConditional.Add(node);
               RenameElement(node, "EXCLUSIVE-AREA-REF");
            }

            refList.Remove();
         }
      }

      /// <summary>
      /// The prefix picks the base: "0x1F" gives 31 because the base-16 conversion accepts "0x",
      /// "0b101" loses its prefix and gives 5, and "017" loses the leading zero and is read as
      /// octal 15. A single character, or text not starting with '0', goes to int.Parse.
      /// </summary>
      private static int ReadArInteger(string tmp)
      {
         if (tmp.Length == 1)
            return int.Parse(tmp);
         if (tmp[0] == '0')
            switch (tmp[1])
            {
               case 'X':
               case 'x':
                  return System.Convert.ToInt32(tmp, 16);
               case 'B':
               case 'b':
                  return System.Convert.ToInt32(tmp.Substring(2, tmp.Length - 2), 2);
               default:
                  return System.Convert.ToInt32(tmp.Substring(1, tmp.Length - 1), 8);
            }
         return int.Parse(tmp);
      }
      #endregion
   }
}
