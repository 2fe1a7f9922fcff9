/*
 * Combines two GUIDs byte by byte with exclusive OR into a new GUID.
 */
#region using

using System;

#endregion

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;

internal static class GuidExtension
{
    #region Methods

    public static Guid Xor(this Guid guidA, Guid guidB)
    {
        byte[] result = new byte[16];
        byte[] arrayA = guidA.ToByteArray();
        byte[] arrB = guidB.ToByteArray();
        // ToByteArray returns 16 bytes, so every byte is combined. Combining a GUID with itself
        // gives Guid.Empty.
        for(int i = 0; i < 16; i++)
        {
            result[i] = (byte)(arrayA[i] ^ arrB[i]);
        }

        return new Guid(result);
    }

    #endregion
}
