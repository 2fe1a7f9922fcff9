/*
 * Maps pairs of AUTOSAR schema versions to factories that build one-step schema converters, and
 * orders those versions from oldest to newest. Callers look up a converter for a single adjacent
 * step with Get, or list the candidates by target or source with GetTo and GetFrom. They then call
 * GetInstance with a SchemaConverterInput to get a new converter. The step helpers move one
 * position along SchemaProgression. They return ArSchemas.Unknown when no further step exists, so
 * a multi-step migration can be walked one version at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal;

internal static class Converters
{
    /// <summary>
    /// Returns null when no single registered step joins the two versions; for example, Get(AR_402,
    /// AR_411) finds nothing, because only adjacent versions are paired.
    /// </summary>
    public static Converter Get(ArSchemas from, ArSchemas to) =>
        availableConverters.FirstOrDefault(c => c.From == from && c.To == to);

    /// <summary>
    /// Filters lazily on each enumeration; GetTo(AR_00051) yields two converters, one from AR_00050
    /// and one from AR_00052.
    /// </summary>
    public static IEnumerable<Converter> GetTo(ArSchemas to) =>
        availableConverters.Where(converter => converter.To == to);

    /// <summary>
    /// GetFrom(AR_402) yields only the step to AR_403, while middle versions yield one upward and
    /// one downward step.
    /// </summary>
    public static IEnumerable<Converter> GetFrom(ArSchemas from) =>
        availableConverters.Where(converter => converter.From == from);

    /// <summary>
    /// Linear search over the oldest-to-newest order; for example, AR_440 gives 9, and a version
    /// not in the list gives -1.
    /// </summary>
    public static int GetSchemaVersionProgressionIndex(ArSchemas schema)
    {
        for (int i = 0; i < SchemaProgression.Length; i++)
        {
            if (SchemaProgression[i] == schema)
                return i;
        }

        return -1;
    }

    public static ArSchemas IncrementSchemaVersion(ArSchemas olderVersion)
    {
        // A version absent from the progression, such as Unknown, has no successor.
        int currentIndex = Array.IndexOf(SchemaProgression, olderVersion);
        if (currentIndex < 0) // Not found?
            return ArSchemas.Unknown;

        int incremented = currentIndex + 1;
        // The last entry has no successor: AR_00052 sits at index 15, so 16 equals the length and
        // the result is Unknown.
        if (incremented < 0 || incremented >= SchemaProgression.Length)
            return ArSchemas.Unknown;

        return SchemaProgression[incremented];
    }

    public static ArSchemas DecrementSchemaVersion(ArSchemas newerVersion)
    {
        int currentIndex = Array.IndexOf(SchemaProgression, newerVersion);
        if (currentIndex < 0) // Not found?
            return ArSchemas.Unknown;

        // AR_402 at index 0 becomes -1 here and yields Unknown.
        int decremented = currentIndex - 1;
        if (decremented < 0 || decremented >= SchemaProgression.Length)
            return ArSchemas.Unknown;

        return SchemaProgression[decremented];
    }

    /// <summary>
    /// Thirty entries: fifteen upgrades between neighbours in SchemaProgression, then the same
    /// fifteen pairs in reverse. Each from/to pair appears once, so the order of entries does not
    /// change what Get returns. The lambdas defer construction until GetInstance is called.
    /// </summary>
    private static Converter[] availableConverters =
    [
        new(ArSchemas.AR_402, ArSchemas.AR_403,
            i => new SchemaConverter402To403(i)),

        new(ArSchemas.AR_403, ArSchemas.AR_411,
            i => new SchemaConverter403To411(i)),
            
        new(ArSchemas.AR_411, ArSchemas.AR_412,
            i => new SchemaConverter411To412(i)),

        new(ArSchemas.AR_412, ArSchemas.AR_413,
            i => new SchemaConverter412To413(i)),

        new(ArSchemas.AR_413, ArSchemas.AR_421,
            i => new SchemaConverter413To421(i)),

        new(ArSchemas.AR_421, ArSchemas.AR_422,
            i => new SchemaConverter421To422(i)),

        new(ArSchemas.AR_422, ArSchemas.AR_430,
            i => new SchemaConverter422To430(i)),

        new(ArSchemas.AR_430, ArSchemas.AR_431,
            i => new SchemaConverter430To431(i)),

        new(ArSchemas.AR_431, ArSchemas.AR_440,
            i => new SchemaConverter431To440(i)),

        new(ArSchemas.AR_440, ArSchemas.AR_00047,
            i => new SchemaConverter00046To00047(i)),

        new(ArSchemas.AR_00047, ArSchemas.AR_00048,
            i => new SchemaConverter00047To00048(i)),

        new(ArSchemas.AR_00048, ArSchemas.AR_00049,
            i => new SchemaConverter00048To00049(i)),

        new(ArSchemas.AR_00049, ArSchemas.AR_00050,
            i => new SchemaConverter00049To00050(i)),

        new(ArSchemas.AR_00050, ArSchemas.AR_00051,
            i => new SchemaConverter00050To00051(i)),

        new(ArSchemas.AR_00051, ArSchemas.AR_00052,
            i => new SchemaConverter00051To00052(i)),

        new(ArSchemas.AR_00052, ArSchemas.AR_00051,
            i => new SchemaConverter00052To00051(i)),

        new(ArSchemas.AR_00051, ArSchemas.AR_00050,
            i => new SchemaConverter00051To00050(i)),

        new(ArSchemas.AR_00050, ArSchemas.AR_00049,
            i => new SchemaConverter00050To00049(i)),

        new(ArSchemas.AR_00049, ArSchemas.AR_00048,
            i => new SchemaConverter00049To00048(i)),

        new(ArSchemas.AR_00048, ArSchemas.AR_00047,
            i => new SchemaConverter00048To00047(i)),

        new(ArSchemas.AR_00047, ArSchemas.AR_440,
            i => new SchemaConverter00047To00046(i)),

        new(ArSchemas.AR_440, ArSchemas.AR_431,
            i => new SchemaConverter440To431(i)),

        new(ArSchemas.AR_431, ArSchemas.AR_430,
            i => new SchemaConverter431To430(i)),

        new(ArSchemas.AR_430, ArSchemas.AR_422,
            i => new SchemaConverter430To422(i)),

        new(ArSchemas.AR_422, ArSchemas.AR_421,
            i => new SchemaConverter422To421(i)),

        new(ArSchemas.AR_421, ArSchemas.AR_413,
            i => new SchemaConverter421To413(i)),

        new(ArSchemas.AR_413, ArSchemas.AR_412,
            i => new SchemaConverter413To412(i)),

        new(ArSchemas.AR_412, ArSchemas.AR_411,
            i => new SchemaConverter412To411(i)),

        new(ArSchemas.AR_411, ArSchemas.AR_403,
            i => new SchemaConverter411To403(i)),

        new(ArSchemas.AR_403, ArSchemas.AR_402,
            i => new SchemaConverter403To402(i)),
    ];

    /// <summary>
    /// Oldest-to-newest order that the index, increment and decrement helpers rely on; inserting a
    /// version here also needs matching entries in availableConverters.
    /// </summary>
    private static readonly ArSchemas[] SchemaProgression =
    [
        ArSchemas.AR_402,
        ArSchemas.AR_403,
        ArSchemas.AR_411,
        ArSchemas.AR_412,
        ArSchemas.AR_413,
        ArSchemas.AR_421,
        ArSchemas.AR_422,
        ArSchemas.AR_430,
        ArSchemas.AR_431,
        ArSchemas.AR_440,
        ArSchemas.AR_00047,
        ArSchemas.AR_00048,
        ArSchemas.AR_00049,
        ArSchemas.AR_00050,
        ArSchemas.AR_00051,
        ArSchemas.AR_00052,
    ];

    /// <summary>
    /// Binds one source and target version to a factory, so converters are only built once a step
    /// is chosen.
    /// </summary>
    public class Converter(
        ArSchemas from,
        ArSchemas to,
        Func<SchemaConverterInput, AbstractAutosar4SchemaConverter> getInstanceFunc
    )
    {
        public ArSchemas From { get; } = from;
        public ArSchemas To { get; } = to;
        private Func<SchemaConverterInput, AbstractAutosar4SchemaConverter> GetInstanceFunc { get; } = getInstanceFunc;

        /// <summary>
        /// Calls the stored factory each time; with the shown lambdas, every call returns a new
        /// converter for the given input.
        /// </summary>
        public AbstractAutosar4SchemaConverter GetInstance(SchemaConverterInput input) => GetInstanceFunc(input);
    }
}
