using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// All possible error codes that can be generated.
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPConsistencyMessageCodes
    {
        /// <summary>
        /// Only None is defined.
        /// </summary>
        None = 0
    }


    /// <summary>
    /// Flags enum over UInt32, so values combine bitwise: for example, CompileRequired | BlockCode
    /// is 0x1001. Valid is 0 and means no flag is set; HasFlag(Valid) is always true, so test for
    /// Valid by comparing with 0. Bits 0x0002 to 0x0008 and 0x0800 are unassigned, and Other is bit
    /// 24.
    /// </summary>
    [Flags]
    [ComVisibleAttribute(false)]
    public enum EVPConsistencyMessageType : UInt32
    {
        /// <summary>
        /// Valid
        /// </summary>
        Valid = 0,

        /// <summary>
        /// CompileRequired
        /// </summary>
        CompileRequired = 0x0001,

        /// <summary>
        /// Block header error codes
        /// </summary>
        BlockHeader = 0x0010,

        /// <summary>
        /// Block interface error codes
        /// </summary>
        BlockInterfaceTimeStamp = 0x0020,

        /// <summary>
        /// Block interface error codes
        /// </summary>
        BlockInterfaceRelation = 0x0040,

        /// <summary>
        /// Block interface error codes
        /// </summary>
        BlockInterfaceVariable = 0x0080,

        /// <summary>
        /// Block interface error codes
        /// </summary>
        BlockInterfaceReference = 0x0100,

        /// <summary>
        /// Block interface error codes
        /// </summary>
        BlockInterfaceDifferentTimeStamp = 0x0200,

        /// <summary>
        /// Block interface error codes
        /// </summary>
        BlockInterfaceDifferentParameters = 0x0400,

        /// <summary>
        /// Block code error codes
        /// </summary>
        BlockCode = 0x1000,

        /// <summary>
        /// Block code error codes
        /// </summary>
        BlockCodeCall = 0x2000,

        /// <summary>
        /// Block code error codes
        /// </summary>
        BlockCodeAddress = 0x4000,
        
        /// <summary>
        /// Block error codes
        /// </summary>
        Recursion = 0x8000,

        /// <summary>
        /// Other
        /// </summary>
        Other = 0x1000000
    }
}
