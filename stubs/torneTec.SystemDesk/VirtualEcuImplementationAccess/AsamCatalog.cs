// Stand-in for the host program's ASAM catalog access (written from the component's callers).
// A catalog file (.ctlg) is read and written as plain XML: CATALOG with SHORT-NAME, CREATOR,
// CREATOR-VERSION and ABLOCKS/ABLOCK (SHORT-NAME, CATEGORY, DOMAIN, REV, FILES/FILE).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel;

namespace torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel
{
    /// <summary>A list of catalog items; Add gives back the added item.</summary>
    public class CatalogList<T> : List<T>
    {
        /// <summary>Adds the item and gives it back.</summary>
        public new T Add(T item)
        {
            base.Add(item);
            return item;
        }
    }

    /// <summary>An ASAM catalog: engineering object blocks and their files.</summary>
    public class Catalog
    {
        public EntityProperty<Shortname> Shortname { get; } = new EntityProperty<Shortname>("Shortname");

        public EntityProperty<string> Creator { get; } = new EntityProperty<string>("Creator");

        public EntityProperty<string> Creatorversion { get; } = new EntityProperty<string>("Creatorversion");

        public EntityProperty<Ablocks> Ablocks { get; } = new EntityProperty<Ablocks>("Ablocks");
    }

    /// <summary>The blocks of a catalog.</summary>
    public class Ablocks
    {
        public CatalogList<Ablock> Ablock { get; } = new CatalogList<Ablock>();
    }

    /// <summary>One engineering object of a catalog: its key and its files.</summary>
    public class Ablock
    {
        public EntityProperty<Shortname> Shortname { get; } = new EntityProperty<Shortname>("Shortname");

        public EntityProperty<Category> Category { get; } = new EntityProperty<Category>("Category");

        public EntityProperty<Domain> Domain { get; } = new EntityProperty<Domain>("Domain");

        public EntityProperty<string> Rev { get; } = new EntityProperty<string>("Rev");

        /// <summary>The block's item (a <see cref="Files"/> list).</summary>
        public EntityProperty<object> Item { get; } = new EntityProperty<object>("Item");
    }

    /// <summary>A short name.</summary>
    public class Shortname
    {
        public EntityProperty<string> Text { get; } = new EntityProperty<string>("Text");
    }

    /// <summary>A category.</summary>
    public class Category
    {
        public EntityProperty<string> Text { get; } = new EntityProperty<string>("Text");
    }

    /// <summary>A domain.</summary>
    public class Domain
    {
        public EntityProperty<string> Text { get; } = new EntityProperty<string>("Text");
    }

    /// <summary>The files of a block.</summary>
    public class Files
    {
        public CatalogList<File> File { get; } = new CatalogList<File>();
    }

    /// <summary>One file (its URI).</summary>
    public class File
    {
        public EntityProperty<string> Text { get; } = new EntityProperty<string>("Text");
    }
}

namespace torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel.ContainerComm
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog
{
    /// <summary>A new ASAM catalog document.</summary>
    public class AsamCatalog : Catalog
    {
    }

    /// <summary>The XML names of catalog files.</summary>
    internal static class CatalogXml
    {
        internal static readonly XNamespace Ns = "http://www.asam.net/xml/catalog";

        internal static string Local(XElement element, string name) =>
            element.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value?.Trim();

        internal static IEnumerable<XElement> Children(XElement element, string name) =>
            element?.Elements().Where(e => e.Name.LocalName == name) ?? Enumerable.Empty<XElement>();
    }

    /// <summary>Reads catalog files.</summary>
    public class AsamCatalogReader
    {
        /// <summary>Reads the catalog file at the path.</summary>
        public Catalog Read(string filePath)
        {
            XElement root = XDocument.Load(filePath).Root ?? throw new InvalidDataException("Empty catalog file: " + filePath);
            var catalog = new AsamCatalog();
            string shortName = CatalogXml.Local(root, "SHORT-NAME");
            if (shortName != null)
            {
                catalog.Shortname.Set(new Shortname());
                catalog.Shortname.Value.Text.Set(shortName);
            }

            catalog.Creator.Set(CatalogXml.Local(root, "CREATOR"));
            catalog.Creatorversion.Set(CatalogXml.Local(root, "CREATOR-VERSION"));
            XElement ablocks = CatalogXml.Children(root, "ABLOCKS").FirstOrDefault();
            if (ablocks != null)
            {
                catalog.Ablocks.Set(new Ablocks());
                foreach (XElement xblock in CatalogXml.Children(ablocks, "ABLOCK"))
                {
                    Ablock block = catalog.Ablocks.Value.Ablock.Add(new Ablock());
                    string text = CatalogXml.Local(xblock, "SHORT-NAME");
                    if (text != null)
                    {
                        block.Shortname.Set(new Shortname());
                        block.Shortname.Value.Text.Set(text);
                    }

                    text = CatalogXml.Local(xblock, "CATEGORY");
                    if (text != null)
                    {
                        block.Category.Set(new Category());
                        block.Category.Value.Text.Set(text);
                    }

                    text = CatalogXml.Local(xblock, "DOMAIN");
                    if (text != null)
                    {
                        block.Domain.Set(new Domain());
                        block.Domain.Value.Text.Set(text);
                    }

                    block.Rev.Set(CatalogXml.Local(xblock, "REV"));
                    XElement xfiles = CatalogXml.Children(xblock, "FILES").FirstOrDefault();
                    if (xfiles != null)
                    {
                        var files = new Files();
                        foreach (XElement xfile in CatalogXml.Children(xfiles, "FILE"))
                        {
                            files.File.Add(new DomainModel.File()).Text.Set(xfile.Value.Trim());
                        }

                        block.Item.Set(files);
                    }
                }
            }

            return catalog;
        }
    }

    /// <summary>Writes catalog files.</summary>
    public class AsamCatalogWriter
    {
        /// <summary>Writes the catalog to the path.</summary>
        public void Write(Catalog catalog, string filePath)
        {
            XNamespace ns = CatalogXml.Ns;
            var root = new XElement(ns + "CATALOG");
            AddText(root, ns + "SHORT-NAME", catalog.Shortname.Value?.Text.Value);
            AddText(root, ns + "CREATOR", catalog.Creator.Value);
            AddText(root, ns + "CREATOR-VERSION", catalog.Creatorversion.Value);
            if (catalog.Ablocks.Value != null)
            {
                var xblocks = new XElement(ns + "ABLOCKS");
                foreach (Ablock block in catalog.Ablocks.Value.Ablock)
                {
                    var xblock = new XElement(ns + "ABLOCK");
                    AddText(xblock, ns + "SHORT-NAME", block.Shortname.Value?.Text.Value);
                    AddText(xblock, ns + "CATEGORY", block.Category.Value?.Text.Value);
                    AddText(xblock, ns + "DOMAIN", block.Domain.Value?.Text.Value);
                    AddText(xblock, ns + "REV", block.Rev.Value);
                    if (block.Item.Value is Files files)
                    {
                        xblock.Add(new XElement(ns + "FILES", files.File.Select(f => new XElement(ns + "FILE", f.Text.Value ?? string.Empty))));
                    }

                    xblocks.Add(xblock);
                }

                root.Add(xblocks);
            }

            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(filePath);
        }

        private static void AddText(XElement parent, XName name, string text)
        {
            if (text != null)
            {
                parent.Add(new XElement(name, text));
            }
        }
    }

    /// <summary>Checks a catalog file before it is read.</summary>
    public class AsamCatalogSchemaValidator
    {
        private readonly string filePath;

        public AsamCatalogSchemaValidator(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>Whether the file is a well-formed catalog document (root element CATALOG).</summary>
        public bool ValidateDocument()
        {
            try
            {
                return XDocument.Load(filePath).Root?.Name.LocalName == "CATALOG";
            }
            catch (XmlException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>Releases the file.</summary>
        public void Close()
        {
        }
    }
}
