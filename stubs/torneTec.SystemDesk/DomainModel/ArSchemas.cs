// Stand-in for the host program's AUTOSAR schema enumeration (torneTec.SystemDesk.DomainModel.EntityFoundation).
// The 16 schema versions stand under two families of names in the same order (AR_402 … AR_00052,
// AutosarR40_2 … AutosarR22_11); each version is one value, whatever name it is asked by.
namespace torneTec.SystemDesk.DomainModel.EntityFoundation
{
    /// <summary>The AUTOSAR schema versions the host knows.</summary>
    public enum ArSchemas
    {
        Unknown = 0,

        AR_402 = 1,
        AR_403 = 2,
        AR_411 = 3,
        AR_412 = 4,
        AR_413 = 5,
        AR_421 = 6,
        AR_422 = 7,
        AR_430 = 8,
        AR_431 = 9,
        AR_440 = 10,
        AR_00047 = 11,
        AR_00048 = 12,
        AR_00049 = 13,
        AR_00050 = 14,
        AR_00051 = 15,
        AR_00052 = 16,

        AutosarR40_2 = AR_402,
        AutosarR41_0 = AR_403,
        AutosarR41_1 = AR_411,
        AutosarR42_0 = AR_412,
        AutosarR42_1 = AR_413,
        AutosarR42_2 = AR_421,
        AutosarR43_0 = AR_422,
        AutosarR43_1 = AR_430,
        AutosarR44_1 = AR_431,
        AutosarR44_2 = AR_440,
        AutosarR44_3 = AR_00047,
        AutosarR18_10 = AR_00048,
        AutosarR19_11 = AR_00049,
        AutosarR20_11 = AR_00050,
        AutosarR21_11 = AR_00051,
        AutosarR22_11 = AR_00052,

        /// <summary>AUTOSAR 4.0.3, as its validation asks for it.</summary>
        Autosar4030 = AR_403,
        Schema403020 = AR_403,
        /// <summary>An AUTOSAR 4.0.3 document written with the 4.2.0 extensions.</summary>
        Autosar403420 = 100,

        /// <summary>Any AUTOSAR 3.x document.</summary>
        ArSchemas30 = 101,
        /// <summary>Any AUTOSAR 4.x document.</summary>
        ArSchemas40 = 102,

        /// <summary>No schema yet.</summary>
        ArSchemaNone = 103,
    }

    /// <summary>Facts about the schema versions.</summary>
    public static class ArSchemasInfo
    {
        /// <summary>The newest schema version.</summary>
        public static ArSchemas Current => ArSchemas.AR_00052;
    }
}
