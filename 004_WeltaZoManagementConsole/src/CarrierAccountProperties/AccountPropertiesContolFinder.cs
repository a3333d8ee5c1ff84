/*
 * Maps a carrier abbreviation to the user-control path and the account-properties type used to
 * edit that carrier's account. The table is a static set of definition objects built by Init. The
 * static constructor runs Init before any member is used, and GetDefinition runs it again if the
 * set is ever null or empty. FindControlPath and MakeAccountProperties both resolve through
 * GetDefinitionOrGeneric, so an unknown abbreviation falls back to the GEN entry instead of
 * failing. Lookups are case-insensitive scans over the set, and each abbreviation appears in it
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;

// ReSharper disable once CheckNamespace
namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    /// <summary>
    /// Holds no state apart from the shared definitions table; callers pass an abbreviation and get
    /// back either a control path or a fresh properties object built from the same entry.
    /// </summary>
    public static class AccountPropertiesContolFinder
    {
        /// <summary>
        /// Fills the table once per application domain, before the first call to any static member.
        /// </summary>
        static AccountPropertiesContolFinder()
        {
            Init();
        }
        /// <summary>
        /// Shared lookup table; Init replaces it as a whole rather than editing it in place.
        /// Lookups scan it with FirstOrDefault, so no hashing is involved in finding an entry.
        /// </summary>
        private static HashSet<CarrierAccountPropertiesDefinition> definitions;

        /// <summary>
        /// Abbreviation of the fallback entry; it must stay present in Init or every unknown
        /// carrier will reach the exceptions in the public methods.
        /// </summary>
        private static readonly string GEN = "GEN";

        /// <summary>
        /// Returns the control path for the carrier. For example, "fdx" matches the FDX entry and
        /// gives FedexAccountControl.ascx, while "ZZZ" has no entry and gives
        /// GenAccountControl.ascx.
        /// </summary>
        public static string FindControlPath(string carrierAbbreviation)
        {
            var definition = GetDefinitionOrGeneric(carrierAbbreviation);
            if (definition != null)
                return definition.ControlPath;
            
            // Reached only when neither the given abbreviation nor GEN has an entry; with the
            // current table that needs the GEN entry removed.
            throw new Exception("Control path definition not found");
        }

        /// <summary>
        /// Creates a new instance of the entry's properties type on each call through its public
        /// parameterless constructor; the result is typed object, so callers cast it. EAC, PDS, PIT
        /// and GEN map to GenAccountProperties, as does any unknown abbreviation through the
        /// fallback.
        /// </summary>
        public static object MakeAccountProperties(string carrierAbbreviation)
        {
            var definition = GetDefinitionOrGeneric(carrierAbbreviation);
            if (definition != null)
                return Activator.CreateInstance(definition.AccountPropertiesType);

            // Same condition as in FindControlPath: thrown only if the GEN fallback is also
            // absent.
            throw new Exception("Account Properties definition path not found");
        }


        /// <summary>
        /// Two-step lookup: the exact abbreviation first, then GEN. A null abbreviation matches
        /// nothing, because string.Equals with a null argument returns false, so it also lands on
        /// GEN.
        /// </summary>
        private static CarrierAccountPropertiesDefinition GetDefinitionOrGeneric(string carrierAbbreviation)
        {
            var definition = GetDefinition(carrierAbbreviation);
            if (definition != null)
                return definition;

            return GetDefinition(GEN);
        }

        /// <summary>
        /// Returns the entry whose abbreviation equals the argument, ignoring case under the
        /// invariant culture, or null when none does.
        /// </summary>
        private static CarrierAccountPropertiesDefinition GetDefinition(string carrierAbbreviation)
        {
            // Rebuilds the table if it is unset or has been cleared, so lookups never run against
            // an empty set.
            if (definitions == null || definitions.Count == 0) Init();
            // FirstOrDefault checks the entries in turn. HashSet enumeration order is not defined,
            // so abbreviations must stay unique for the match to be predictable.
            return definitions.FirstOrDefault(x => x.CarrierAbbreviation.Equals(carrierAbbreviation, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Builds the full table of 38 entries. Each entry needs a non-null CarrierAbbreviation,
        /// since GetDefinition calls Equals on it. It also needs an AccountPropertiesType with a
        /// public parameterless constructor for MakeAccountProperties.
        /// </summary>
        private static void Init()
        {
            // Assigning the new set to the field first means a repeated call discards the old
            // entries instead of adding duplicates to them.
            var dic = definitions = new HashSet<CarrierAccountPropertiesDefinition>();
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "ASC",
                ControlPath = "~/CarrierAccountProperties/AscAccountControl.ascx",
                AccountPropertiesType = typeof(AscAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "BAN",
                ControlPath = "~/CarrierAccountProperties/BanAccountControl.ascx",
                AccountPropertiesType = typeof(BanAccountProperties)
            });
            // CAL uses OntracAccountControl.ascx, so here the control file name does not follow
            // the abbreviation.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "CAL",
                ControlPath = "~/CarrierAccountProperties/OntracAccountControl.ascx",
                AccountPropertiesType = typeof(CalAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "DEL",
                ControlPath = "~/CarrierAccountProperties/DelAccountControl.ascx",
                AccountPropertiesType = typeof(DelAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "DHL",
                ControlPath = "~/CarrierAccountProperties/DhlAccountControl.ascx",
                AccountPropertiesType = typeof(DhlAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "DLV",
                ControlPath = "~/CarrierAccountProperties/DlvAccountControl.ascx",
                AccountPropertiesType = typeof(DlvAccountProperties)
            });
            // EAC has its own control but shares GenAccountProperties as its data type.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "EAC",
                ControlPath = "~/CarrierAccountProperties/EacAccountControl.ascx",
                AccountPropertiesType = typeof(GenAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "END",
                ControlPath = "~/CarrierAccountProperties/EndAccountControl.ascx",
                AccountPropertiesType = typeof(EndAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "EX1",
                ControlPath = "~/CarrierAccountProperties/Ex1AccountControl.ascx",
                AccountPropertiesType = typeof(Ex1AccountProperties)
            });
            // FDX is served by FedexAccountControl.ascx.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "FDX",
                ControlPath = "~/CarrierAccountProperties/FedexAccountControl.ascx",
                AccountPropertiesType = typeof(FdxAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "FIM",
                ControlPath = "~/CarrierAccountProperties/FimAccountControl.ascx",
                AccountPropertiesType = typeof(FimAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "FSD",
                ControlPath = "~/CarrierAccountProperties/FsdAccountControl.ascx",
                AccountPropertiesType = typeof(FsdAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "FXF",
                ControlPath = "~/CarrierAccountProperties/FxfAccountControl.ascx",
                AccountPropertiesType = typeof(FxfAccountProperties)
            });
            // The fallback entry looked up by GetDefinitionOrGeneric; removing it makes unknown
            // abbreviations throw.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "GEN",
                ControlPath = "~/CarrierAccountProperties/GenAccountControl.ascx",
                AccountPropertiesType = typeof(GenAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "GGI",
                ControlPath = "~/CarrierAccountProperties/GgiAccountControl.ascx",
                AccountPropertiesType = typeof(GgiAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "GSO",
                ControlPath = "~/CarrierAccountProperties/GsoAccountControl.ascx",
                AccountPropertiesType = typeof(GsoAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "IRD",
                ControlPath = "~/CarrierAccountProperties/IrdAccountControl.ascx",
                AccountPropertiesType = typeof(IrdAccountProperties)
            });
            // Abbreviations are not limited to three characters; matching compares the whole
            // string, so "MIRETO" must be passed in full.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "MIRETO",
                ControlPath = "~/CarrierAccountProperties/MiretoAccountControl.ascx",
                AccountPropertiesType = typeof(MiretoAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "LSO",
                ControlPath = "~/CarrierAccountProperties/LsoAccountControl.ascx",
                AccountPropertiesType = typeof(LsoAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "MEX",
                ControlPath = "~/CarrierAccountProperties/MexAccountControl.ascx",
                AccountPropertiesType = typeof(MexAccountProperties)
            });			
			 dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "MOV",
                ControlPath = "~/CarrierAccountProperties/MovAccountControl.ascx",
                AccountPropertiesType = typeof(MovAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "PBI",
                ControlPath = "~/CarrierAccountProperties/PbiAccountControl.ascx",
                AccountPropertiesType = typeof(PbiAccountProperties)
            });
            // PDS, and PIT below, pair a dedicated control with GenAccountProperties, as EAC does.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "PDS",
                ControlPath = "~/CarrierAccountProperties/PdsAccountControl.ascx",
                AccountPropertiesType = typeof(GenAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "PIT",
                ControlPath = "~/CarrierAccountProperties/PitAccountControl.ascx",
                AccountPropertiesType = typeof(GenAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "PMD",
                ControlPath = "~/CarrierAccountProperties/PmdAccountControl.ascx",
                AccountPropertiesType = typeof(PmdAccountProperties)
            });
            // POS is served by UspsAccountControl.ascx.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "POS",
                ControlPath = "~/CarrierAccountProperties/UspsAccountControl.ascx",
                AccountPropertiesType = typeof(PosAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "PPS",
                ControlPath = "~/CarrierAccountProperties/PpsAccountControl.ascx",
                AccountPropertiesType = typeof(PpsAccountProperties)
            });
			dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "PWT",
                ControlPath = "~/CarrierAccountProperties/PwtAccountControl.ascx",
                AccountPropertiesType = typeof(PwtAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "RSD",
                ControlPath = "~/CarrierAccountProperties/RsdAccountControl.ascx",
                AccountPropertiesType = typeof(RsdAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "RRD",
                ControlPath = "~/CarrierAccountProperties/RrdAccountControl.ascx",
                AccountPropertiesType = typeof(RrdAccountProperties)
            });
            // SDD is served by SpeeDeeAccountControl.ascx.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "SDD",
                ControlPath = "~/CarrierAccountProperties/SpeeDeeAccountControl.ascx",
                AccountPropertiesType = typeof(SddAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "SDS",
                ControlPath = "~/CarrierAccountProperties/SdsAccountControl.ascx",
                AccountPropertiesType = typeof(SdsAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "STP",
                ControlPath = "~/CarrierAccountProperties/StpAccountControl.ascx",
                AccountPropertiesType = typeof(StpAccountProperties)
            });
			 dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "UHS",
                ControlPath = "~/CarrierAccountProperties/UhsAccountControl.ascx",
                AccountPropertiesType = typeof(UhsAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "UMI",
                ControlPath = "~/CarrierAccountProperties/UmiAccountControl.ascx",
                AccountPropertiesType = typeof(UmiAccountProperties)
            });			
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "UPG",
                ControlPath = "~/CarrierAccountProperties/UpgAccountControl.ascx",
                AccountPropertiesType = typeof(UpgAccountProperties)
            });
            // The order of entries in this method has no effect on lookups, because each
            // abbreviation is unique.
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "DALSALOR",
                ControlPath = "~/CarrierAccountProperties/DalsalorAccountControl.ascx",
                AccountPropertiesType = typeof(DalsalorAccountProperties)
            });
            dic.Add(new CarrierAccountPropertiesDefinition
            {
                CarrierAbbreviation = "XPO",
                ControlPath = "~/CarrierAccountProperties/XpoAccountControl.ascx",
                AccountPropertiesType = typeof(XpoAccountProperties)
            });
        }
    }
}
