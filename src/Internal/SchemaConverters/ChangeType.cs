namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
  /// <summary>
  ///   Defines the type of a schema change that a converter converts.
  /// </summary>
  internal enum ChangeType
  {
    /// <summary>
    ///   A converter of this type pre-processes breaking schema changes and tries to convert them
    ///   into non-breaking changes.
    /// </summary>
    Breaking,

    /// <summary>
    ///   A converter of this type post-processes non-breaking schema changes. These changes must
    ///   not violate the XSD schema rules for schema changes that do not alter the target
    ///   namespace.
    /// </summary>
    NonBreaking
  }
}
