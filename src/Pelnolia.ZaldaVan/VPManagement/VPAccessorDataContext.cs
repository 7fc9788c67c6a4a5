/*
 * Enumerations and helpers that pack a data-source context into one 32-bit value. The base context
 * sits in the high 16 bits and the sub context in the low 16 bits, and the low and high bytes of
 * the sub context can be read separately. MakeContext joins the two halves with OR, and the Get
 * methods mask them out again.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
  [ComVisible(false)]
  public static class VPAccessorDataContext
  {
    #region Konstanten
    /// <summary>
    /// Masks for the two 16-bit halves of the context value and for the two bytes of the low half.
    /// </summary>
    const UInt32 HIWORD = 0xFFFF0000;
    const UInt32 LOWWORD = 0x0000FFFF;
    const UInt16 HIBYTE = 0xFF00;
    const UInt16 LOWBYTE = 0x00FF;
    #endregion

    #region Datenquellenbindungen
    public enum EVPBindingType
    {
      Unknown,                  //Unbekannter Datentype

      Catalogmanagement,        //Verzeichnisverwaltung
      Projectmanagement,        //Projektverwaltung
      Usermanagement,           //Benutzer- und Rechteverwaltung
      Lockmanagement,           //Verzeichnissperre
      Versionmanagement,        //Versionsverwaltung

      XmlStorage,               //Zugriff auf lokales nicht öffentliches Deklarationsdatagramm

      UserDefine,               //Anwenderdefiniert
    };
    #endregion

    #region Kontextsteuerung
    #region Wort Mask
    public enum EVPContextMaskWord : ushort
    {
      SubContextBase = LOWBYTE,
      SubContextDetail = HIBYTE,
    };
    #endregion
    #region DopplWort Mask
    public enum EVPContextMaskDWord : uint
    {
      BaseContext = HIWORD,
      SubContext = LOWWORD,
    };
    #endregion
    /// <summary>
    /// Aufbau:
    ///   HIWORD                 |           LOWWORD
    ///   [HIBYTE] / [LOW]BYTE   |           [HIBYTE] / [LOW]BYTE
    ///  -----------------------------        -------------------
    ///    Basic / Type                       Sub / Type
    /// </summary>
    public enum EVPDataSourceBaseContext : uint
    {
      UnKnown = UInt32.MinValue,

      /// <summary>
      /// Each base value is shifted left by 16 bits, so it lies only in the high word and cannot
      /// overlap sub context bits.
      /// </summary>
      Item = 1U << 16,
      Modul = 2U << 16,
      Component = 3U << 16,
      ElementGroup = 4U << 16,
      Element = 5U << 16,

      ItemSolution = 6U << 16,
      ItemProject = 7U << 16,

      UserManagement = 8U << 16,
      LockManagement = 9U << 16,
      VersionManagement = 10U << 16,

      Template = 11U << 16,
      TemplateItem = 12U << 16,
      ParentItem = 13U << 16,
      Description = 14U << 16,

      DeviceTemplate = 16U << 16,
      ComponentTemplate = 32U << 16,
      ElementTemplate = 48U << 16
    }

    public enum EVPDataSourceSubContext : uint
    {
      UnKnown = UInt32.MinValue,

      Definition = 1U,
      Configuration = 2U,
      Description = 3U,
      Content = 4U,

      Attribut = 256U,

      //Benutzerverwaltung
      UserData = 10U,
      UserPassword = 11U,
      UserSecurityRoles = 12U,
      UserProfileRoles = 13U,
      UserSecurityRelation = 14U,
      UserProfileRelation = 15U,
      UserRights = 16U,
      UserLogProtocol = 17U,

      //Verzeichnisverwaltung
      ObjectLockList = 26U,

      /// <summary>
      /// Adds 256 to a low-byte value, putting Attribut in the high byte of the low word. For
      /// example, Content 4 + Attribut 256 = 260 (0x0104).
      /// </summary>
      ContentAttribut = Content + Attribut,
      DefinitionAttribut = Definition + Attribut,
      ConfigurationAttribut = Configuration + Attribut,
    };

    /// <summary>
    /// Example: MakeContext(Component, ContentAttribut) = 0x00030000 | 0x0104 = 0x00030104. From
    /// that, GetBaseContext returns 0x00030000 (Component) and GetSubContext returns 0x0104
    /// (ContentAttribut).
    /// </summary>
    public static UInt32 MakeContext(EVPDataSourceBaseContext baseContext, EVPDataSourceSubContext subContext)
    {
      return ((UInt32)baseContext | (UInt32)subContext);
    }

    public static EVPDataSourceBaseContext GetBaseContext(UInt32 context)
    {
      return ((EVPDataSourceBaseContext)((UInt32)context & (UInt32)EVPContextMaskDWord.BaseContext));
    }

    public static EVPDataSourceSubContext GetSubContext(UInt32 context)
    {
      return ((EVPDataSourceSubContext)((UInt32)context & (UInt32)EVPContextMaskDWord.SubContext));
    }

    /// <summary>
    /// From 0x00030104, SubContextBase (0x00FF) yields 0x04, which is Content. SubContextDetail
    /// (0xFF00) yields 0x0100, which is Attribut.
    /// </summary>
    public static EVPDataSourceSubContext GetSubContextPart(UInt32 context, EVPContextMaskWord part)
    {
      return ((EVPDataSourceSubContext)((UInt32)context & (UInt32)EVPContextMaskDWord.SubContext & (UInt16)part));
    }
    #endregion
  }
}
