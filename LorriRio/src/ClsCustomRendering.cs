/*
 * Renders one XBRL instance into a copy of an Excel template and returns the saved file's name.
 * CRILCRendering parses the instance twice: FunPubGetSegment reads the contexts with their
 * dimension members, and FunPubXBRLRendererProcessar reads the facts. Both parsers turn local
 * names into codes through PubPropDictionary, which the constructor fills before any call.
 * Contexts decide which rows exist in each table, and a fact joins a row when its contextRef ends
 * with the text left after the context id's "asof_" or "fromto_" prefix. Each table is built as a
 * string array and written to its sheet in one range assignment, then the workbook is saved under
 * the render folder for the return id. Excel is closed and released on success, and on failure the
 * finally block ends the Excel process this call started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;
using System.Diagnostics;
using System.Configuration;


namespace LorriRio
{
    /// <summary>
    /// Fills the large-credit Excel template from one XBRL instance. Contexts and facts are parsed
    /// into flat lists, tied to template cells through the numeric codes in PubPropDictionary, and
    /// written block by block through Excel Interop. Running it therefore needs Excel installed on
    /// the machine.
    /// </summary>
    public class ClsCustomRendering
    {
        /// <summary>
        /// Only builds the name-to-code table; no file or Excel work happens until CRILCRendering
        /// is called.
        /// </summary>
        public ClsCustomRendering()
        {
            // Maps XBRL local names, with the namespace prefix already removed, to the numeric
            // codes declared below. This one table serves both fact element names and dimension
            // names. Lookup uses the default case-sensitive ordinal comparer, so each key must
            // equal the name in the instance character for character, spelling included; editing a
            // key stops that element or dimension from being recognised. Typed dimensions are
            // looked up with the indexer, so a typed dimension missing from this table throws
            // KeyNotFoundException while contexts are parsed.
            PubPropDictionary = new Dictionary<string, ushort>
            {
                { "ReturnName",constReturnName },
                { "ReturnCode",constReturnCode },
                { "NameOfReportingInstitution",constNameOfReportingInstitution },
                { "ValidationStatus",constValidationStatus },
                { "BankCode",constBankCode },
                { "ReportStatus",constReportStatus },
                { "ReportingPeriodStartDate",constReportingPeriodStartDate },
                { "ReportForThePeriodEnded",constReportForThePeriodEnded },
                { "ReportingFrequency",constReportingFrequency },
                { "DateOfAudit",constDateOfAudit },
                { "ReturnVersion",constReturnVersion },
                { "DateOfReport",constDateOfReport },
                { "NameOfSignatory",constNameOfSignatory },
                { "DesignationOfSignatory",constDesignationOfSignatory },
                { "PlaceOfSignature",constPlaceOfSignature },
                { "DateOfDocumentAuthorisation",constDateOfDocumentAuthorisation },
                { "NonResidentDepositCodeScheme",constNonResidentDepositCodeScheme },
                { "AccountType",constAccountType },
                { "OriginalMaturity",constOriginalMaturity },
                { "RemainingMaturity",constRemainingMaturity },
                { "CountrySWIFTCode",constCountrySWIFTCode },
                { "AccountCurrencySWIFTCode",constAccountCurrencySWIFTCode },
                { "RecordTypeCode",constRecordTypeCode },
                { "RecordAmount",constRecordAmount },
                { "LegalEntityIdentifier",constLegalEntityIdentifier },
                { "CorporateIdentityNumber",constCorporateIdentityNumber },
                { "SectorCodeMaster",constSectorCodeMaster },
                { "BankingArrangementMaster",constBankingArrangementMaster },
                { "InternalRating",constInternalRating },
                { "ExternalRating",constExternalRating },
                { "AssetClassificationGALVOVELMaster",constAssetClassificationGALVOVELMaster },
                { "DateOfNPAClassifiaction",constDateOfNPAClassifiaction },
                { "DateFromWhichRestructuringSchemeBecameEfectiveIfAnyOfTheFacilityIsRestructured",constDateFromWhichRestructuringSchemeBecameEfectiveIfAnyOfTheFacilityIsRestructured },
                { "BorrowerClassificationMaster",constBorrowerClassificationMaster },
                { "NPADueToForeignCountryRegulation",constNPADueToForeignCountryRegulation },
                { "TypeOfSMAMaster",constTypeOfSMAMaster },
                { "DateOfSMAClassifiaction",constDateOfSMAClassifiaction },
                { "ResolutionPlanStatusMaster",constResolutionPlanStatusMaster },
                { "DateOfFilingWithNCLT",constDateOfFilingWithNCLT },
                { "DateOfAdmissionInNCLT",constDateOfAdmissionInNCLT },
                { "LoanBuyoutOrTakeoverStatusMaster",constLoanBuyoutOrTakeoverStatusMaster },
                { "DateOfBuyoutOrTakeover",constDateOfBuyoutOrTakeover },
                { "AggregateWorkingCapitalLimitSanctionedForFundedExposure",constAggregateWorkingCapitalLimitSanctionedForFundedExposure },
                { "AggregateLimitSanctionedForFundedExposure",constAggregateLimitSanctionedForFundedExposure },
                { "AmountOutstandingForFundedExposureForCashAndCreditOverdraft",constAmountOutstandingForFundedExposureForCashAndCreditOverdraft },
                { "AmountOutstandingForFundedExposureForWorkingCapitalDemandLoan",constAmountOutstandingForFundedExposureForWorkingCapitalDemandLoan },
                { "AmountOutstandingForFundedExposureForInlandBills",constAmountOutstandingForFundedExposureForInlandBills },
                { "AmountOutstandingForFundedExposureForPackingCredit",constAmountOutstandingForFundedExposureForPackingCredit },
                { "AmountOutstandingForFundedExposureForExportBills",constAmountOutstandingForFundedExposureForExportBills },
                { "AmountOutstandingForFundedExposureForTermLoan",constAmountOutstandingForFundedExposureForTermLoan },
                { "AmountOutstandingForFundedExposureForBillsDiscountedInRespectOfSalesOnDeferredPaymentBasis",constAmountOutstandingForFundedExposureForBillsDiscountedInRespectOfSalesOnDeferredPaymentBasis },
                { "AmountOutstandingForFundedExposureForOtherFundedExposures",constAmountOutstandingForFundedExposureForOtherFundedExposures },
                { "AggregateAmountOutstandingForFundedExposure",constAggregateAmountOutstandingForFundedExposure },
                { "AmountEligibleForNettingFromFundedExposure",constAmountEligibleForNettingFromFundedExposure },
                { "FundedCreditExposure",constFundedCreditExposure },
                { "AggregateAmountOutstandingForSecuredFundedExposure",constAggregateAmountOutstandingForSecuredFundedExposure },
                { "AggregateLimitSanctionedForNonFundedExposure",constAggregateLimitSanctionedForNonFundedExposure },
                { "AmountOutstandingForNonFundedExposureForLetterOfCredit",constAmountOutstandingForNonFundedExposureForLetterOfCredit },
                { "AmountOutstandingForNonFundedExposureForGuarantees",constAmountOutstandingForNonFundedExposureForGuarantees },
                { "AmountOutstandingForNonFundedExposureForAcceptances",constAmountOutstandingForNonFundedExposureForAcceptances },
                { "AmountOfForeignExchangeContracts",constAmountOfForeignExchangeContracts },
                { "AmountOfInterestRateDerivativesIncludingForeignInterestRateDerivatives",constAmountOfInterestRateDerivativesIncludingForeignInterestRateDerivatives },
                { "AmountOutstandingForFundedExposureForOtherNonFundedExposures",constAmountOutstandingForFundedExposureForOtherNonFundedExposures },
                { "AggregateAmountOutstandingForNonFundedExposure",constAggregateAmountOutstandingForNonFundedExposure },
                { "AmountEligibleForNettingFromNonFundedExposure",constAmountEligibleForNettingFromNonFundedExposure },
                { "NonFundedCreditExposure",constNonFundedCreditExposure },
                { "AggregateLimitSanctioned",constAggregateLimitSanctioned },
                { "AggregateAmountOutstanding",constAggregateAmountOutstanding },
                { "TotalAmountOutstandingOfWhichAdditionalFinanceClassifiedAsStandard",constTotalAmountOutstandingOfWhichAdditionalFinanceClassifiedAsStandard },
                { "AggregateCreditExposure",constAggregateCreditExposure },
                { "AggregateCreditExposureAsPercentageOfCapitalFunds",constAggregateCreditExposureAsPercentageOfCapitalFunds },
                { "AggregateInvestmentExposure",constAggregateInvestmentExposure },
                { "AggregateExposure",constAggregateExposure },
                { "OfTotalExposureForeignCurrencyExposure",constOfTotalExposureForeignCurrencyExposure },
                { "AggregateExposureAsPercentageOfCapitalFunds",constAggregateExposureAsPercentageOfCapitalFunds },
                { "ExposureThroughOverseasBranchesOfIndianBanksOutOfTotalExposure",constExposureThroughOverseasBranchesOfIndianBanksOutOfTotalExposure },
                { "AmountOfAggregateProvisionsHeldForNPAs",constAmountOfAggregateProvisionsHeldForNPAs },
                { "DICGCAndOtherClaims",constDICGCAndOtherClaims },
                { "AmountOfUnsecuredAmountOutstandingOfTotalAmountOutstanding",constAmountOfUnsecuredAmountOutstandingOfTotalAmountOutstanding },
                { "BalanceInCurrentAccounts",constBalanceInCurrentAccounts },
                { "AmountWrittenOffOutstandingInTheBooksOfTheBank",constAmountWrittenOffOutstandingInTheBooksOfTheBank },
                { "DateWhenPrudentiallyOrTechnicallyWrittenOff",constDateWhenPrudentiallyOrTechnicallyWrittenOff },
                { "TotalCreditSummationDuringTheReportingPeriod",constTotalCreditSummationDuringTheReportingPeriod },
                { "TotalDebitSummationDuringTheReportingPeriod",constTotalDebitSummationDuringTheReportingPeriod },
                { "ReasonsForCategorisingAsNonCooperativeBorrower",constReasonsForCategorisingAsNonCooperativeBorrower },
                { "DirectorIdentificationNumber",constDirectorIdentificationNumber },
                { "StatusOfDirectorMaster",constStatusOfDirectorMaster },
                { "CustomerPermanentAccountNumberAxis",constCustomerPermanentAccountNumberAxis },
                { "CustomerNameAxis",constCustomerNameAxis },
                { "GroupBorrowerCode",constGroupBorrowerCode },
                { "GroupAxis",constGroupAxis },
                { "IndustryCodeAxis",constIndustryCodeAxis },
                { "IndustryNameAxis",constIndustryNameAxis },
                { "LeadBankNameAxis",constLeadBankNameAxis },
                { "NameOfDirectorAxis",constNameOfDirectorAxis },
                { "WhetherNilReporting",constWhetherNilReporting },
                { "AuthorisedSignatoryMobileNumber",constAuthorisedSignatoryMobileNumber },
                { "EMailIDOfAuthorisedReportingOfficial",constEMailIDOfAuthorisedReportingOfficial },
                { "AuthorisedSignatoryLandlineNumber",constAuthorisedSignatoryLandlineNumber },
                { "DateOfClassificationAsWilfulDefault",constDateOfClassificationAsWilfulDefault },
                { "WhetherClassifiedAsRFAOrFraud",constWhetherClassifiedAsRFAOrFraud },
                { "DateOfClassificationAsRFAOrFraud",constDateOfClassificationAsRFAOrFraud },
                { "WhetherHavingCCOrODFacility",constWhetherHavingCCOrODFacility },
                { "AggregateCreditExposurePostCRMAndPostCCF",constAggregateCreditExposurePostCRMAndPostCCF },
                { "IntradayCreditLimitOfAggregateWorkingCapitalLimitSanctionedForFundedExposure",constIntradayCreditLimitOfAggregateWorkingCapitalLimitSanctionedForFundedExposure },
                { "AggregateExposurePostCRMAndPostCCF",constAggregateExposurePostCRMAndPostCCF },
                { "WriteOffThroughSettlement",constWriteOffThroughSettlement },
                { "OtherWriteOffs",constOtherWriteOffs },
                { "AggregateWriteOffs",constAggregateWriteOffs },
                { "OnlyCurrentAccount",constOnlyCurrentAccount },
                { "RegulatoryCapital",constRegulatoryCapital },
                { "CapitalInfusion",constCapitalInfusion }
            };
        }

        /// <summary>
        /// Codes 1 to 112 are unique and none of them is 0. TryGetValue leaves 0 when a name is not
        /// in PubPropDictionary, so unmapped elements and explicit dimensions match no case label
        /// in any switch. Adding a field needs both a constant here and an entry in the
        /// constructor's dictionary: the switches compare against the constants, while parsing
        /// assigns codes from the dictionary.
        /// </summary>
        const ushort constReturnName = 1;
        /// <summary>
        /// Codes 1 to 16 and 96 to 99 are compared only in the General Information switch. They
        /// therefore take effect only for facts whose contextRef gives no counted parts, and each
        /// one maps to at most one fixed cell on General Information or Authorised Signatory.
        /// </summary>
        const ushort constReturnCode = 2;
        const ushort constNameOfReportingInstitution = 3;
        const ushort constValidationStatus = 4;
        const ushort constBankCode = 5;
        const ushort constReportStatus = 6;
        const ushort constReportingPeriodStartDate = 7;
        const ushort constReportForThePeriodEnded = 8;
        const ushort constReportingFrequency = 9;
        const ushort constDateOfAudit = 10;
        const ushort constReturnVersion = 11;
        const ushort constDateOfReport = 12;
        const ushort constNameOfSignatory = 13;
        const ushort constDesignationOfSignatory = 14;
        const ushort constPlaceOfSignature = 15;
        const ushort constDateOfDocumentAuthorisation = 16;
        const ushort constNonResidentDepositCodeScheme = 17;
        const ushort constAccountType = 18;
        const ushort constOriginalMaturity = 19;
        const ushort constRemainingMaturity = 20;
        const ushort constCountrySWIFTCode = 21;
        const ushort constAccountCurrencySWIFTCode = 22;
        const ushort constRecordTypeCode = 23;
        const ushort constRecordAmount = 24;
        /// <summary>
        /// Codes 25 to 30 are text values copied unchanged into the Sec-1 tables. 25 and 26 go to
        /// columns D and E, 27 and 28 to J and K, and 29 and 30 to M and N.
        /// </summary>
        const ushort constLegalEntityIdentifier = 25;
        const ushort constCorporateIdentityNumber = 26;
        const ushort constSectorCodeMaster = 27;
        const ushort constBankingArrangementMaster = 28;
        const ushort constInternalRating = 29;
        const ushort constExternalRating = 30;
        /// <summary>
        /// Codes 31 to 42 are copied as text into Sec-1 columns O to AC, except S to U, which
        /// belong to codes 100 to 102. Code 34 also fills column H of both write-off arrays, and
        /// code 35 goes to column V rather than the column after 34.
        /// </summary>
        const ushort constAssetClassificationGALVOVELMaster = 31;
        const ushort constDateOfNPAClassifiaction = 32;
        const ushort constDateFromWhichRestructuringSchemeBecameEfectiveIfAnyOfTheFacilityIsRestructured = 33;
        const ushort constBorrowerClassificationMaster = 34;
        const ushort constNPADueToForeignCountryRegulation = 35;
        const ushort constTypeOfSMAMaster = 36;
        const ushort constDateOfSMAClassifiaction = 37;
        const ushort constResolutionPlanStatusMaster = 38;
        const ushort constDateOfFilingWithNCLT = 39;
        const ushort constDateOfAdmissionInNCLT = 40;
        const ushort constLoanBuyoutOrTakeoverStatusMaster = 41;
        const ushort constDateOfBuyoutOrTakeover = 42;
        /// <summary>
        /// Codes 43 to 70 are amounts. Every switch that writes them passes the text through
        /// ValueAfterDivision, so they are scaled by the configured divider before being turned
        /// back into text.
        /// </summary>
        const ushort constAggregateWorkingCapitalLimitSanctionedForFundedExposure = 43;
        const ushort constAggregateLimitSanctionedForFundedExposure = 44;
        const ushort constAmountOutstandingForFundedExposureForCashAndCreditOverdraft = 45;
        const ushort constAmountOutstandingForFundedExposureForWorkingCapitalDemandLoan = 46;
        const ushort constAmountOutstandingForFundedExposureForInlandBills = 47;
        const ushort constAmountOutstandingForFundedExposureForPackingCredit = 48;
        const ushort constAmountOutstandingForFundedExposureForExportBills = 49;
        const ushort constAmountOutstandingForFundedExposureForTermLoan = 50;
        const ushort constAmountOutstandingForFundedExposureForBillsDiscountedInRespectOfSalesOnDeferredPaymentBasis = 51;
        const ushort constAmountOutstandingForFundedExposureForOtherFundedExposures = 52;
        const ushort constAggregateAmountOutstandingForFundedExposure = 53;
        const ushort constAmountEligibleForNettingFromFundedExposure = 54;
        const ushort constFundedCreditExposure = 55;
        const ushort constAggregateAmountOutstandingForSecuredFundedExposure = 56;
        const ushort constAggregateLimitSanctionedForNonFundedExposure = 57;
        const ushort constAmountOutstandingForNonFundedExposureForLetterOfCredit = 58;
        const ushort constAmountOutstandingForNonFundedExposureForGuarantees = 59;
        const ushort constAmountOutstandingForNonFundedExposureForAcceptances = 60;
        const ushort constAmountOfForeignExchangeContracts = 61;
        const ushort constAmountOfInterestRateDerivativesIncludingForeignInterestRateDerivatives = 62;
        const ushort constAmountOutstandingForFundedExposureForOtherNonFundedExposures = 63;
        const ushort constAggregateAmountOutstandingForNonFundedExposure = 64;
        const ushort constAmountEligibleForNettingFromNonFundedExposure = 65;
        const ushort constNonFundedCreditExposure = 66;
        const ushort constAggregateLimitSanctioned = 67;
        const ushort constAggregateAmountOutstanding = 68;
        const ushort constTotalAmountOutstandingOfWhichAdditionalFinanceClassifiedAsStandard = 69;
        const ushort constAggregateCreditExposure = 70;
        /// <summary>
        /// Codes 71 and 75 are the only values multiplied by 100 instead of being divided by the
        /// configured divider.
        /// </summary>
        const ushort constAggregateCreditExposureAsPercentageOfCapitalFunds = 71;
        const ushort constAggregateInvestmentExposure = 72;
        const ushort constAggregateExposure = 73;
        const ushort constOfTotalExposureForeignCurrencyExposure = 74;
        const ushort constAggregateExposureAsPercentageOfCapitalFunds = 75;
        const ushort constExposureThroughOverseasBranchesOfIndianBanksOutOfTotalExposure = 76;
        const ushort constAmountOfAggregateProvisionsHeldForNPAs = 77;
        const ushort constDICGCAndOtherClaims = 78;
        const ushort constAmountOfUnsecuredAmountOutstandingOfTotalAmountOutstanding = 79;
        /// <summary>
        /// Code 80 is read in two sections, Sec-1 column BS and Sec-3 column F, and is scaled in
        /// both.
        /// </summary>
        const ushort constBalanceInCurrentAccounts = 80;
        /// <summary>
        /// Code 81 fills Sec-1 column BT and write-off column L, both scaled. Code 82 fills Sec-1
        /// column BU and write-off column M, both copied as filed.
        /// </summary>
        const ushort constAmountWrittenOffOutstandingInTheBooksOfTheBank = 81;
        const ushort constDateWhenPrudentiallyOrTechnicallyWrittenOff = 82;
        /// <summary>
        /// Codes 83 and 84 appear only in the Sec-3 switches, as scaled columns D and E.
        /// </summary>
        const ushort constTotalCreditSummationDuringTheReportingPeriod = 83;
        const ushort constTotalDebitSummationDuringTheReportingPeriod = 84;
        /// <summary>
        /// Codes 85 to 87 appear only in the Sec-4 switch, where they are copied as text into
        /// columns E, G and H.
        /// </summary>
        const ushort constReasonsForCategorisingAsNonCooperativeBorrower = 85;
        const ushort constDirectorIdentificationNumber = 86;
        const ushort constStatusOfDirectorMaster = 87;
        /// <summary>
        /// Codes 88 to 95 are matched only against the dimension codes of typed members and never
        /// against fact codes. That includes 90, GroupBorrowerCode, even though its name lacks the
        /// Axis ending.
        /// </summary>
        const ushort constCustomerPermanentAccountNumberAxis = 88;
        const ushort constCustomerNameAxis = 89;
        const ushort constGroupBorrowerCode = 90;
        const ushort constGroupAxis = 91;
        const ushort constIndustryCodeAxis = 92;
        const ushort constIndustryNameAxis = 93;
        const ushort constLeadBankNameAxis = 94;
        const ushort constNameOfDirectorAxis = 95;
        const ushort constWhetherNilReporting = 96;
        const ushort constAuthorisedSignatoryMobileNumber = 97;
        const ushort constEMailIDOfAuthorisedReportingOfficial = 98;
        const ushort constAuthorisedSignatoryLandlineNumber = 99;
        /// <summary>
        /// Codes 100 to 102 are copied as text into Sec-1 columns S, T and U, and into write-off
        /// columns I, J and K.
        /// </summary>
        const ushort constDateOfClassificationAsWilfulDefault = 100;
        const ushort constWhetherClassifiedAsRFAOrFraud = 101;
        const ushort constDateOfClassificationAsRFAOrFraud = 102;
        /// <summary>
        /// Code 103 is copied as text into Sec-1 column AD and Sec-3 column G.
        /// </summary>
        const ushort constWhetherHavingCCOrODFacility = 103;
        /// <summary>
        /// Codes 104 to 106 are scaled amounts in Sec-1 columns BH, AF and BM, in that order of
        /// code.
        /// </summary>
        const ushort constAggregateCreditExposurePostCRMAndPostCCF = 104;
        const ushort constIntradayCreditLimitOfAggregateWorkingCapitalLimitSanctionedForFundedExposure = 105;
        const ushort constAggregateExposurePostCRMAndPostCCF = 106;
        /// <summary>
        /// Codes 107 to 109 are scaled amounts in Sec-1 columns BV to BX and write-off columns N to
        /// P.
        /// </summary>
        const ushort constWriteOffThroughSettlement = 107;
        const ushort constOtherWriteOffs = 108;
        const ushort constAggregateWriteOffs = 109;
        /// <summary>
        /// Code 110 appears only in the Sec-3 switches and is copied as text into column H.
        /// </summary>
        const ushort constOnlyCurrentAccount = 110;
        /// <summary>
        /// No switch compares against codes 111 and 112. Their facts are found through EndsWith on
        /// the element name and written to G7 to G10.
        /// </summary>
        const ushort constRegulatoryCapital = 111;
        const ushort constCapitalInfusion = 112;

        /// <summary>
        /// Filled once in the constructor and only read afterwards. Both parsers and every switch
        /// in CRILCRendering depend on its codes.
        /// </summary>
        private Dictionary<string, ushort> PubPropDictionary { get; set; }


        /// <summary>
        /// Needs the template at RepositoryPath + BaseRenderer + return id and an instance that
        /// both parsers can read. Sections run in a fixed order: General Information and Authorised
        /// Signatory, the four G cells of Sec-1, the Sec-1 borrower and total rows, the Sec-2 rows
        /// and total row, the Sec-3 rows and total row, then the Sec-4 rows. SaveAs comes only
        /// after every section has been written, so a failure in any step leaves nothing saved.
        /// </summary>
        [System.Obsolete]
        public string CRILCRendering(int IntReturnId, string StrInstancePath)
        {
            // Starts a new Excel instance used by this call alone. ExcelKiller identifies it
            // through its window handle.
            var ObjExcel = new Excel.Application();
            // Stays null until Open succeeds, so the finally block closes a workbook only when one
            // was actually opened.
            Excel.Workbook objBook = null;
            Excel.Range objRange;
            bool blnIsActual;
            int intprecision;
            StringBuilder strError;
            List<ClsContext> LstctxContext;
            List<ClsContextRef> LstRenderer;
            Excel.Worksheet Excelws;
            List<ClsContextRef> FilterContextValue;
            List<ClsContextRef> FilterContextSumission;
            // Reused as the row count for the Sec-1, Sec-2 and Sec-3 borrower arrays. Each section
            // sets it back to 0 before counting.
            int rowCount;
            List<string> contexts;
            List<ClsContext> FilterContext;
            string[,] objStrTableArray;
            // Row cursor for the Sec-1 arrays. After filling, it also fixes the bottom row of the
            // target range.
            int rowNo;
            List<ClsContext> FilterSegment;
            int count;
            string[,] objStrNonCoopArray;
            int nonCoopRowNo;
            List<ClsContext> LstctxNonCoopContext;
            // Row cursor for both Sec-3 arrays.
            int Index;
            List<ClsContextRef> FilterCurrAccSubmission;
            List<ClsContext> FilterWriteOffContext;
            // Holds the Sec-2 arrays: first the borrower rows, then the one-row total.
            string[,] ObjStrtable;
            int writeOffRowNo;
            List<ClsContext> FilterWriteOffTotalContext;
            int count1;
            int nonCoopRowCount;
            List<string> objListContext;
            List<ClsContext> LstObjContext;
            // Set just before saving. It is the only value the method returns.
            string Excelpath = null;

            // Every step from opening the template to saving sits inside this block. Any exception
            // raised here still passes through the finally block, which closes the workbook and
            // ends the Excel process.
            try
            {
                // The path is built by plain concatenation, so RepositoryPath and BaseRenderer
                // must supply their own separators. The template must be RenderingTemp.xlsx inside
                // a folder named after the return id. It is opened writable, without updating
                // links, and its contents leave this method only through SaveAs.
                objBook = ObjExcel.Workbooks.Open(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["BaseRenderer"] + IntReturnId.ToString()+ @"\RenderingTemp.xlsx", 0, false, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, null, null);
                
                objRange = null;
                // A missing key yields null, which Convert.ToBoolean turns into false, so amounts
                // are written as filed. Any value other than "True" or "False" (case-insensitive)
                // throws FormatException before any sheet is filled.
                blnIsActual = Convert.ToBoolean(ConfigurationSettings.AppSettings["IsCRILCValueActual"]);
                // With the default divider of 1, ValueAfterDivision only turns the text into a
                // double, so "2500000" stays 2500000.
                intprecision = 1;
                if (blnIsActual)
                {
                    // Every amount passed through ValueAfterDivision is divided by this number, so
                    // 2500000 is written as 25. Percentages, dates, codes and text are not scaled.
                    intprecision = 100000;     
                }
                strError = new StringBuilder();

                // Contexts supply the typed dimension values, such as CustomerNameAxis, that fill
                // the identifying columns of each table.
                LstctxContext = FunPubGetSegment( StrInstancePath);
                // Facts supply the values. Each fact is joined to its context row by the suffix of
                // its contextRef.
                LstRenderer = FunPubXBRLRendererProcessar( StrInstancePath);

                #region  General Information

                Excelws = null;

                // Facts whose contextRef gives no counted parts after the dates are the
                // return-level facts. Only these fill General Information and Authorised
                // Signatory.
                FilterContextValue = LstRenderer.Where(x => x.PropPubLstDimDom.Count <= 0).ToList();


                // Each code maps to one fixed cell. If the instance holds the same element more
                // than once, the value read last stays in the cell.
                foreach (var objContextRef in FilterContextValue.Where(x => x.PropPubLstDimDom.Count <= 0))
                {
                    // Facts with any other code, including 0 for names missing from
                    // PubPropDictionary, match no case and write nothing. Borrower-level elements
                    // that happen to carry an undimensioned contextRef are therefore ignored here.
                    switch (objContextRef.PropPubIntPrimaryElementHashCode)
                    {
                        // General Information takes ReturnName in B4, ReturnCode B5,
                        // NameOfReportingInstitution B6, BankCode B7, ReportForThePeriodEnded B8,
                        // ReportingFrequency B9, ReportStatus B10, DateOfAudit B11, ReturnVersion
                        // B12, WhetherNilReporting B13 and ReportingPeriodStartDate B15. All are
                        // written as raw strings, without scaling.
                        case constReturnName:
                            // Sheets are looked up by tab name, so these names must match the
                            // template's tab names exactly.
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            // Each case fetches the sheet by name again, so no case relies on the
                            // sheet an earlier fact left in Excelws.
                            Excelws.Activate();
                            // Start and end are the same address, so the range is the single cell
                            // B4.
                            objRange = Excelws.get_Range("B4", "B4");//;"ReturnName";
                            // Value2 receives the fact text exactly as XElement.Value returned it;
                            // this code does no trimming or type conversion.
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constReturnCode:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B5", "B5");//;"ReturnCode";
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constNameOfReportingInstitution:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B6", "B6");//;"NameOfReportingInstitution";
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        // ValidationStatus, PlaceOfSignature and DateOfDocumentAuthorisation are
                        // recognised but write no cell.
                        case constValidationStatus:
                            break;
                        case constBankCode:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B7", "B7");//;"BankCode"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constReportStatus:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B10", "B10");//;"ReportStatus"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constReportingPeriodStartDate:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            // The General Information cells written here are B4 to B13 and B15; no
                            // case writes B14.
                            objRange = Excelws.get_Range("B15", "B15");//;"ReportingPeriodStartDate"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constReportForThePeriodEnded:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B8", "B8");//col_ReportForThePeriodEnded
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constReportingFrequency:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B9", "B9");//;"ReportingFrequency"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constDateOfAudit:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B11", "B11");//;"DateOfAudit"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constReturnVersion:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B12", "B12");//;"ReturnVersion"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        // DateOfReport only fetches and activates the sheet. No cell is written,
                        // so its value does not appear in the workbook.
                        case constDateOfReport:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                            break;
                        case constWhetherNilReporting:
                            Excelws = objBook.Sheets["General Information"] as Excel.Worksheet;
                            Excelws.Activate();
                             objRange = Excelws.get_Range("B13", "B13");//;"WhetherNilReporting"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        // Authorised Signatory takes the name in B4, designation B5, mobile number
                        // B6, e-mail B7 and landline B8.
                        case constNameOfSignatory:
                            Excelws = objBook.Sheets["Authorised Signatory"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B4", "B4");//;"NameOfSignatory"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constDesignationOfSignatory:
                            Excelws = objBook.Sheets["Authorised Signatory"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B5", "B5");//;"DesignationOfSignatory"
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constPlaceOfSignature:
                            break;
                        case constDateOfDocumentAuthorisation:
                            break;
                        case constAuthorisedSignatoryMobileNumber:
                            Excelws = objBook.Sheets["Authorised Signatory"] as Excel.Worksheet;
                            Excelws.Activate();
                             objRange = Excelws.get_Range("B6", "B6");
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constEMailIDOfAuthorisedReportingOfficial:
                            Excelws = objBook.Sheets["Authorised Signatory"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B7", "B7");
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;
                        case constAuthorisedSignatoryLandlineNumber:
                            Excelws = objBook.Sheets["Authorised Signatory"] as Excel.Worksheet;
                            Excelws.Activate();
                            objRange = Excelws.get_Range("B8", "B8");
                            objRange.Value2 = objContextRef.PropPubStrValue;
                            break;

                    }
                }
                #endregion
                // Facts are chosen by the ending of the element's local name, not by code, so any
                // local name ending with RegulatoryCapital or CapitalInfusion is taken.
                var LstRegulatoryCapital = LstRenderer.Where(x => x.PropPubStrPrimaryElement.EndsWith("RegulatoryCapital")).ToList();
                // Both lists are taken from all facts, whatever their contextRef. The loops below
                // split each list by the count of contextRef parts.
                var LstCapitalInfusion = LstRenderer.Where(x => x.PropPubStrPrimaryElement.EndsWith("CapitalInfusion")).ToList();

                #region Asset Classification

                #region Funded Credit Exposure

                // A RegulatoryCapital fact without counted contextRef parts goes to G7; one with
                // parts goes to G9. These cells receive a scaled double, not a string. With
                // several dimensioned facts, only the value read last remains in G9.
                foreach (var objContextRef in LstRegulatoryCapital)
                {
                    // Count cannot be negative, so this test selects the same facts as the "<= 0"
                    // filter used for General Information.
                    if (objContextRef.PropPubLstDimDom.Count == 0)
                    {

                        Excelws = objBook.Sheets["Sec-1 Exp_LargeBorr"] as Excel.Worksheet;
                        Excelws.Activate();
                        objRange = Excelws.get_Range("G7", "G7");
                        objRange.Value2 = ValueAfterDivision(objContextRef.PropPubStrValue, intprecision);                       
                    }
                    else
                    {
                        Excelws = objBook.Sheets["Sec-1 Exp_LargeBorr"] as Excel.Worksheet;
                        Excelws.Activate();
                        objRange = Excelws.get_Range("G9", "G9");
                        // Any counted part qualifies, whatever its text. A contextRef with one
                        // extra part, such as asof_D_X, lands here.
                        objRange.Value2 = ValueAfterDivision(objContextRef.PropPubStrValue, intprecision);                        
                    }
                }
                #endregion

                #region Non Funded Credit Exposure

                // CapitalInfusion follows the same split: G8 without counted parts, G10 with them.
                foreach (var objContextRef in LstCapitalInfusion)
                {
                    if (objContextRef.PropPubLstDimDom.Count == 0)
                    {
                        Excelws = objBook.Sheets["Sec-1 Exp_LargeBorr"] as Excel.Worksheet;
                        Excelws.Activate();
                        objRange = Excelws.get_Range("G8", "G8");
                        objRange.Value2 = ValueAfterDivision(objContextRef.PropPubStrValue, intprecision);
                    }
                    else
                    {
                        Excelws = objBook.Sheets["Sec-1 Exp_LargeBorr"] as Excel.Worksheet;
                        Excelws.Activate();
                        objRange = Excelws.get_Range("G10", "G10");
                        objRange.Value2 = ValueAfterDivision(objContextRef.PropPubStrValue, intprecision);
                    }

                #endregion

                }


                // rowCount counts the collected suffixes, so the array below has exactly one row
                // per borrower. The filling loop advances rowNo once per suffix, so after the
                // loop rowNo equals rowCount.
                rowCount = 0;
                // Collects suffixes in the document order of the contexts, which becomes the row
                // order of the borrower table.
                contexts = new List<string>();

                // Borrower contexts need a segment and at least six typed dimensions.
                // PropPubLstDimDom is non-null only when FunPubGetSegment found a segment.
                // PropPubLstTypedDimDom is assigned in that same step, so the null test on one
                // list also covers the Count call on the other.
                FilterContext = LstctxContext.Where(x => x.PropPubLstDimDom != null && x.PropPubLstTypedDimDom.Count() >= 6).ToList();

                if (FilterContext.Count() > 0)
                {
                    // Contexts with exactly two explicit members feed the Sec-1 borrower rows. The
                    // write-off, current-account and non-cooperative sections below take contexts
                    // with exactly one.
                    foreach (var item in FilterContext.Where(x => x.PropPubLstDimDom.Count() == 2))
                    {
                        // Only contexts whose id starts with "asof_" are taken. That prefix is
                        // five characters; removing it leaves the suffix that facts are later
                        // matched on with EndsWith.
                        if (item.PropPubStrContextID.StartsWith("asof_"))
                        {
                            contexts.Add(item.PropPubStrContextID.Remove(0, 5));
                            rowCount = rowCount + 1;
                        }
                    }
                }

                // 76 columns, A through BX. Column 0 is the serial number. Columns 1, 2, 5 to 8
                // and 11 come from typed dimensions and the rest from facts. Cells with no
                // matching fact stay null.
                objStrTableArray = new string[rowCount, 76];
                rowNo = 0;

                // Rows are filled in the order the suffixes were collected, so array row i, which
                // is sheet row 20 + i, belongs to the i-th qualifying context in the instance.
                foreach (var Item in contexts)
                {
                    // Copied into a local for the lambdas below. ToList and First run each query
                    // at once, so every lambda reads the current suffix.
                    var cText = Item;

                    // Every fact whose contextRef ends with this suffix fills this row. When two
                    // facts map to the same column, the one read later overwrites the earlier one.
                    FilterContextSumission = LstRenderer.Where(x => x.PropPubStrContextRef.EndsWith(cText)).ToList();

                    // First() cannot fail here. The suffix was cut from a context id in this same
                    // list, so that context's id always ends with it.
                    var Filtercontext_ = LstctxContext.Where(x => x.PropPubStrContextID.EndsWith(cText)).First();
                    // The serial number is 1-based, so the first borrower row shows "1".
                    objStrTableArray[rowNo, 0] = Convert.ToString(rowNo + 1);
                    // Only the matched context's typed members are read here. Its explicit members
                    // play no part in filling the row.
                    foreach (var Segment in Filtercontext_.PropPubLstTypedDimDom)
                    {

                        // Typed members always have a nonzero code here, because FunPubGetSegment
                        // looks them up with the indexer. Typed dimensions without a case in this
                        // switch are not written.
                        switch (Segment.PropPubIntDimensionHashCode)
                        {
                            // PAN goes to column B and customer name to column C, using the typed
                            // value as FunPubGetSegment stored it.
                            case constCustomerPermanentAccountNumberAxis:
                                objStrTableArray[rowNo, 1] = Segment.PropPubStrDomain;
                                break;
                            case constCustomerNameAxis:
                                objStrTableArray[rowNo, 2] = Segment.PropPubStrDomain;
                                break;
                            // GroupBorrowerCode and GroupAxis fill columns F and G, and
                            // IndustryCodeAxis and IndustryNameAxis fill H and I. Columns D and E
                            // between them come from facts.
                            case constGroupBorrowerCode:
                                objStrTableArray[rowNo, 5] = Segment.PropPubStrDomain;
                                break;
                            case constGroupAxis:
                                objStrTableArray[rowNo, 6] = Segment.PropPubStrDomain;
                                break;
                            case constIndustryCodeAxis:
                                objStrTableArray[rowNo, 7] = Segment.PropPubStrDomain;
                                break;
                            case constIndustryNameAxis:
                                objStrTableArray[rowNo, 8] = Segment.PropPubStrDomain;
                                break;
                            // The lead bank value goes to column L, index 11, which lies between
                            // fact columns J and K and the ratings that start at M.
                            case constLeadBankNameAxis:
                                objStrTableArray[rowNo, 11] = Segment.PropPubStrDomain;
                                break;
                        }
                    }

                    // Facts fill the remaining columns. A fact that the suffix match pulls in but
                    // whose code is not listed, such as a Sec-3 element, writes nothing.
                    foreach (var objSubmission in FilterContextSumission)
                    {
                        switch (objSubmission.PropPubIntPrimaryElementHashCode)
                        {
                            case constLegalEntityIdentifier:
                                objStrTableArray[rowNo, 3] = objSubmission.PropPubStrValue;
                                break;


                            case constCorporateIdentityNumber:
                                objStrTableArray[rowNo, 4] = objSubmission.PropPubStrValue;
                                break;


                            case constSectorCodeMaster:
                                objStrTableArray[rowNo, 9] = objSubmission.PropPubStrValue;
                                break;


                            case constBankingArrangementMaster:
                                objStrTableArray[rowNo, 10] = objSubmission.PropPubStrValue;
                                break;


                            case constInternalRating:
                                objStrTableArray[rowNo, 12] = objSubmission.PropPubStrValue;
                                break;


                            case constExternalRating:
                                objStrTableArray[rowNo, 13] = objSubmission.PropPubStrValue;
                                break;


                            case constAssetClassificationGALVOVELMaster:
                                objStrTableArray[rowNo, 14] = objSubmission.PropPubStrValue;
                                break;


                            case constDateOfNPAClassifiaction:
                                objStrTableArray[rowNo, 15] = objSubmission.PropPubStrValue;
                                break;


                            case constDateFromWhichRestructuringSchemeBecameEfectiveIfAnyOfTheFacilityIsRestructured:
                                objStrTableArray[rowNo, 16] = objSubmission.PropPubStrValue;
                                break;
                            case constBorrowerClassificationMaster:
                                objStrTableArray[rowNo, 17] = objSubmission.PropPubStrValue;
                                break;

                            case constDateOfClassificationAsWilfulDefault:
                                objStrTableArray[rowNo, 18] = objSubmission.PropPubStrValue;
                                break;

                            case constWhetherClassifiedAsRFAOrFraud:
                                objStrTableArray[rowNo, 19] = objSubmission.PropPubStrValue;
                                break;

                            case constDateOfClassificationAsRFAOrFraud:
                                objStrTableArray[rowNo, 20] = objSubmission.PropPubStrValue;
                                break;
                            // Column V, index 21, is filled by this case even though it sits after
                            // the wilful-default and RFA cases. Case order in a switch has no
                            // effect on which column is written.
                            case constNPADueToForeignCountryRegulation:
                                objStrTableArray[rowNo, 21] = objSubmission.PropPubStrValue;
                                break;

                            case constTypeOfSMAMaster:
                                objStrTableArray[rowNo, 22] = objSubmission.PropPubStrValue;
                                break;


                            case constDateOfSMAClassifiaction:
                                objStrTableArray[rowNo, 23] = objSubmission.PropPubStrValue;
                                break;


                            case constResolutionPlanStatusMaster:
                                objStrTableArray[rowNo, 24] = objSubmission.PropPubStrValue;
                                break;


                            case constDateOfFilingWithNCLT:
                                objStrTableArray[rowNo, 25] = objSubmission.PropPubStrValue;
                                break;
                            case constDateOfAdmissionInNCLT:
                                objStrTableArray[rowNo, 26] = objSubmission.PropPubStrValue;
                                break;

                            case constLoanBuyoutOrTakeoverStatusMaster:
                                objStrTableArray[rowNo, 27] = objSubmission.PropPubStrValue;
                                break;


                            case constDateOfBuyoutOrTakeover:
                                objStrTableArray[rowNo, 28] = objSubmission.PropPubStrValue;
                                break;

                            case constWhetherHavingCCOrODFacility:
                                objStrTableArray[rowNo, 29] = objSubmission.PropPubStrValue;
                                break;
                            case constAggregateWorkingCapitalLimitSanctionedForFundedExposure:
                                // Amounts are scaled and then turned back into text with the
                                // current culture. With precision 100000, a filed 2500000 is
                                // written as "25".
                                objStrTableArray[rowNo, 30] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constIntradayCreditLimitOfAggregateWorkingCapitalLimitSanctionedForFundedExposure:
                                // The intraday limit goes to column AF, between the
                                // working-capital limit in AE and the funded limit in AG.
                                objStrTableArray[rowNo, 31] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;
                            case constAggregateLimitSanctionedForFundedExposure:
                                objStrTableArray[rowNo, 32] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForCashAndCreditOverdraft:
                                objStrTableArray[rowNo, 33] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForWorkingCapitalDemandLoan:
                                objStrTableArray[rowNo, 34] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForInlandBills:
                                objStrTableArray[rowNo, 35] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForPackingCredit:
                                objStrTableArray[rowNo, 36] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForExportBills:
                                objStrTableArray[rowNo, 37] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForTermLoan:
                                objStrTableArray[rowNo, 38] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForBillsDiscountedInRespectOfSalesOnDeferredPaymentBasis:
                                objStrTableArray[rowNo, 39] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForOtherFundedExposures:
                                objStrTableArray[rowNo, 40] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateAmountOutstandingForFundedExposure:
                                objStrTableArray[rowNo, 41] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountEligibleForNettingFromFundedExposure:
                                objStrTableArray[rowNo, 42] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constFundedCreditExposure:
                                objStrTableArray[rowNo, 43] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateAmountOutstandingForSecuredFundedExposure:
                                objStrTableArray[rowNo, 44] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateLimitSanctionedForNonFundedExposure:
                                objStrTableArray[rowNo, 45] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForNonFundedExposureForLetterOfCredit:
                                objStrTableArray[rowNo, 46] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForNonFundedExposureForGuarantees:
                                objStrTableArray[rowNo, 47] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForNonFundedExposureForAcceptances:
                                objStrTableArray[rowNo, 48] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOfForeignExchangeContracts:
                                objStrTableArray[rowNo, 49] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOfInterestRateDerivativesIncludingForeignInterestRateDerivatives:
                                objStrTableArray[rowNo, 50] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForOtherNonFundedExposures:
                                objStrTableArray[rowNo, 51] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateAmountOutstandingForNonFundedExposure:
                                objStrTableArray[rowNo, 52] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountEligibleForNettingFromNonFundedExposure:
                                objStrTableArray[rowNo, 53] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constNonFundedCreditExposure:
                                objStrTableArray[rowNo, 54] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            // Columns BD to BG, indexes 55 to 58, hold codes 67 to 70, all scaled.
                            case constAggregateLimitSanctioned:
                                objStrTableArray[rowNo, 55] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateAmountOutstanding:
                                objStrTableArray[rowNo, 56] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constTotalAmountOutstandingOfWhichAdditionalFinanceClassifiedAsStandard:
                                objStrTableArray[rowNo, 57] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateCreditExposure:
                                objStrTableArray[rowNo, 58] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constAggregateCreditExposurePostCRMAndPostCCF:
                                objStrTableArray[rowNo, 59] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateCreditExposureAsPercentageOfCapitalFunds:
                                // This value is multiplied by 100 and not divided by intprecision,
                                // so 0.125 is written as "12.5". The result is turned back into
                                // text with the current culture.
                                objStrTableArray[rowNo, 60] = (Convert.ToDouble(objSubmission.PropPubStrValue) * 100).ToString();
                                break;


                            case constAggregateInvestmentExposure:
                                objStrTableArray[rowNo, 61] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateExposure:
                                objStrTableArray[rowNo, 62] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constOfTotalExposureForeignCurrencyExposure:
                                objStrTableArray[rowNo, 63] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;
                            case constAggregateExposurePostCRMAndPostCCF:
                                objStrTableArray[rowNo, 64] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateExposureAsPercentageOfCapitalFunds:
                                // Uses the same rule as column BI: the filed ratio times 100,
                                // unaffected by the configured divider. Column BN is index 65.
                                objStrTableArray[rowNo, 65] = (Convert.ToDouble(objSubmission.PropPubStrValue) * 100).ToString();
                                break;

                            case constExposureThroughOverseasBranchesOfIndianBanksOutOfTotalExposure:
                                objStrTableArray[rowNo, 66] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOfAggregateProvisionsHeldForNPAs:
                                objStrTableArray[rowNo, 67] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constDICGCAndOtherClaims:
                                objStrTableArray[rowNo, 68] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOfUnsecuredAmountOutstandingOfTotalAmountOutstanding:
                                objStrTableArray[rowNo, 69] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constBalanceInCurrentAccounts:
                                objStrTableArray[rowNo, 70] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountWrittenOffOutstandingInTheBooksOfTheBank:
                                objStrTableArray[rowNo, 71] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constDateWhenPrudentiallyOrTechnicallyWrittenOff:
                                // Dates are copied exactly as filed, with no parsing or
                                // reformatting.
                                objStrTableArray[rowNo, 72] = objSubmission.PropPubStrValue;
                                break;

                            case constWriteOffThroughSettlement:
                                objStrTableArray[rowNo, 73] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constOtherWriteOffs:
                                objStrTableArray[rowNo, 74] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constAggregateWriteOffs:
                                objStrTableArray[rowNo, 75] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                        }
                    }


                    // Advancing once per suffix keeps each borrower on its own row even when no
                    // fact matched it. Such a row still shows its serial number and typed values.
                    rowNo = rowNo + 1;
                }
                Excelws = objBook.Sheets["Sec-1 Exp_LargeBorr"] as Excel.Worksheet;
                Excelws.Activate();
                // The range height follows rowNo. Three borrowers write A20:BX22, and the array
                // width of 76 must match the A to BX span.
                objRange = Excelws.get_Range("A20", "BX" + (rowNo + 19));
                // Assigning the whole array writes the block through one Interop call instead of
                // one call per cell.
                objRange.Value2 = objStrTableArray;

                // Contexts with a segment but no typed members hold the return-level totals. They
                // fill the single row 19 above the borrower rows.
                FilterSegment = LstctxContext.Where(x => x.PropPubLstDimDom != null && x.PropPubLstTypedDimDom.Count() == 0).ToList();

                // A new list, so the borrower suffixes are not reused for the total row.
                contexts = new List<string>();

                count = 0;
                if (FilterSegment.Count() > 0)
                {
                    // The total row takes contexts with exactly two explicit members, like the
                    // borrower rows, but with no typed members.
                    foreach (var item in FilterSegment.Where(x => x.PropPubLstDimDom.Count() == 2))
                    {
                        // Only "asof_" ids are taken, so a "fromto_" context never feeds the total
                        // row.
                        if (item.PropPubStrContextID.StartsWith("asof_"))
                        {
                            contexts.Add(item.PropPubStrContextID.Remove(0, 5));
                            count = count + 1;
                        }
                    }
                }

                // A single row with the same 76-column layout, written to A19:BX19. No serial
                // number is set in this row.
                objStrTableArray = new string[1, 76];
                rowNo = 0;

                foreach (var Item in contexts)
                {
                    var cText = Item;
                    FilterContextSumission = LstRenderer.Where(x => x.PropPubStrContextRef.EndsWith(cText)).ToList();

                    // Same lookup as for borrower rows: the first context in document order whose
                    // id ends with the suffix.
                    var Filtercontext_ = LstctxContext.Where(x => x.PropPubStrContextID.EndsWith(cText)).First();

                    foreach (var Segment in Filtercontext_.PropPubLstTypedDimDom)
                    {

                        switch (Segment.PropPubIntDimensionHashCode)
                        {
                            case constCustomerPermanentAccountNumberAxis:
                                objStrTableArray[rowNo, 1] = Segment.PropPubStrDomain;
                                break;
                            case constCustomerNameAxis:
                                objStrTableArray[rowNo, 2] = Segment.PropPubStrDomain;
                                break;
                            case constGroupBorrowerCode:
                                objStrTableArray[rowNo, 5] = Segment.PropPubStrDomain;
                                break;
                            case constGroupAxis:
                                objStrTableArray[rowNo, 6] = Segment.PropPubStrDomain;
                                break;
                            case constIndustryCodeAxis:
                                objStrTableArray[rowNo, 7] = Segment.PropPubStrDomain;
                                break;
                            case constIndustryNameAxis:
                                objStrTableArray[rowNo, 8] = Segment.PropPubStrDomain;
                                break;
                            case constLeadBankNameAxis:
                                objStrTableArray[rowNo, 11] = Segment.PropPubStrDomain;
                                break;
                        }
                    }

                    // The fact-to-column mapping below is the same as for the borrower rows, so
                    // totals land in the same columns as the borrower values.
                    foreach (var objSubmission in FilterContextSumission)
                    {
                        switch (objSubmission.PropPubIntPrimaryElementHashCode)
                        {
                            case constLegalEntityIdentifier:
                                objStrTableArray[rowNo, 3] = objSubmission.PropPubStrValue;
                                break;


                            case constCorporateIdentityNumber:
                                objStrTableArray[rowNo, 4] = objSubmission.PropPubStrValue;
                                break;


                            case constSectorCodeMaster:
                                objStrTableArray[rowNo, 9] = objSubmission.PropPubStrValue;
                                break;


                            case constBankingArrangementMaster:
                                objStrTableArray[rowNo, 10] = objSubmission.PropPubStrValue;
                                break;


                            case constInternalRating:
                                objStrTableArray[rowNo, 12] = objSubmission.PropPubStrValue;
                                break;


                            case constExternalRating:
                                objStrTableArray[rowNo, 13] = objSubmission.PropPubStrValue;
                                break;


                            case constAssetClassificationGALVOVELMaster:
                                objStrTableArray[rowNo, 14] = objSubmission.PropPubStrValue;
                                break;


                            case constDateOfNPAClassifiaction:
                                objStrTableArray[rowNo, 15] = objSubmission.PropPubStrValue;
                                break;


                            case constDateFromWhichRestructuringSchemeBecameEfectiveIfAnyOfTheFacilityIsRestructured:
                                objStrTableArray[rowNo, 16] = objSubmission.PropPubStrValue;
                                break;
                            case constBorrowerClassificationMaster:
                                objStrTableArray[rowNo, 17] = objSubmission.PropPubStrValue;
                                break;
                            case constNPADueToForeignCountryRegulation:
                                objStrTableArray[rowNo, 21] = objSubmission.PropPubStrValue;
                                break;
                            case constDateOfClassificationAsWilfulDefault:
                                objStrTableArray[rowNo, 18] = objSubmission.PropPubStrValue;
                                break;

                            case constWhetherClassifiedAsRFAOrFraud:
                                objStrTableArray[rowNo, 19] = objSubmission.PropPubStrValue;
                                break;

                            case constDateOfClassificationAsRFAOrFraud:
                                objStrTableArray[rowNo, 20] = objSubmission.PropPubStrValue;
                                break;

                            case constTypeOfSMAMaster:
                                objStrTableArray[rowNo, 22] = objSubmission.PropPubStrValue;
                                break;


                            case constDateOfSMAClassifiaction:
                                objStrTableArray[rowNo, 23] = objSubmission.PropPubStrValue;
                                break;


                            case constResolutionPlanStatusMaster:
                                objStrTableArray[rowNo, 24] = objSubmission.PropPubStrValue;
                                break;


                            case constDateOfFilingWithNCLT:
                                objStrTableArray[rowNo, 25] = objSubmission.PropPubStrValue;
                                break;
                            case constDateOfAdmissionInNCLT:
                                objStrTableArray[rowNo, 26] = objSubmission.PropPubStrValue;
                                break;

                            case constLoanBuyoutOrTakeoverStatusMaster:
                                objStrTableArray[rowNo, 27] = objSubmission.PropPubStrValue;
                                break;


                            case constDateOfBuyoutOrTakeover:
                                objStrTableArray[rowNo, 28] = objSubmission.PropPubStrValue;
                                break;

                            case constWhetherHavingCCOrODFacility:
                                objStrTableArray[rowNo, 29] = objSubmission.PropPubStrValue;
                                break;

                            case constAggregateWorkingCapitalLimitSanctionedForFundedExposure:
                                objStrTableArray[rowNo, 30] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constIntradayCreditLimitOfAggregateWorkingCapitalLimitSanctionedForFundedExposure:
                                objStrTableArray[rowNo, 31] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;
                            case constAggregateLimitSanctionedForFundedExposure:
                                objStrTableArray[rowNo, 32] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForCashAndCreditOverdraft:
                                objStrTableArray[rowNo, 33] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForWorkingCapitalDemandLoan:
                                objStrTableArray[rowNo, 34] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForInlandBills:
                                objStrTableArray[rowNo, 35] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForPackingCredit:
                                objStrTableArray[rowNo, 36] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForExportBills:
                                objStrTableArray[rowNo, 37] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForTermLoan:
                                objStrTableArray[rowNo, 38] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForBillsDiscountedInRespectOfSalesOnDeferredPaymentBasis:
                                objStrTableArray[rowNo, 39] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForOtherFundedExposures:
                                objStrTableArray[rowNo, 40] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateAmountOutstandingForFundedExposure:
                                objStrTableArray[rowNo, 41] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountEligibleForNettingFromFundedExposure:
                                objStrTableArray[rowNo, 42] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constFundedCreditExposure:
                                objStrTableArray[rowNo, 43] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateAmountOutstandingForSecuredFundedExposure:
                                objStrTableArray[rowNo, 44] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateLimitSanctionedForNonFundedExposure:
                                objStrTableArray[rowNo, 45] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForNonFundedExposureForLetterOfCredit:
                                objStrTableArray[rowNo, 46] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForNonFundedExposureForGuarantees:
                                objStrTableArray[rowNo, 47] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForNonFundedExposureForAcceptances:
                                objStrTableArray[rowNo, 48] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOfForeignExchangeContracts:
                                objStrTableArray[rowNo, 49] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOfInterestRateDerivativesIncludingForeignInterestRateDerivatives:
                                objStrTableArray[rowNo, 50] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOutstandingForFundedExposureForOtherNonFundedExposures:
                                objStrTableArray[rowNo, 51] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateAmountOutstandingForNonFundedExposure:
                                objStrTableArray[rowNo, 52] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountEligibleForNettingFromNonFundedExposure:
                                objStrTableArray[rowNo, 53] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constNonFundedCreditExposure:
                                objStrTableArray[rowNo, 54] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constAggregateLimitSanctioned:
                                objStrTableArray[rowNo, 55] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateAmountOutstanding:
                                objStrTableArray[rowNo, 56] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constTotalAmountOutstandingOfWhichAdditionalFinanceClassifiedAsStandard:
                                objStrTableArray[rowNo, 57] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateCreditExposure:
                                objStrTableArray[rowNo, 58] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constAggregateCreditExposurePostCRMAndPostCCF:
                                objStrTableArray[rowNo, 59] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateCreditExposureAsPercentageOfCapitalFunds:
                                objStrTableArray[rowNo, 60] = (Convert.ToDouble(objSubmission.PropPubStrValue) * 100).ToString();
                                break;


                            case constAggregateInvestmentExposure:
                                objStrTableArray[rowNo, 61] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateExposure:
                                objStrTableArray[rowNo, 62] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constOfTotalExposureForeignCurrencyExposure:
                                objStrTableArray[rowNo, 63] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;
                            case constAggregateExposurePostCRMAndPostCCF:
                                objStrTableArray[rowNo, 64] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAggregateExposureAsPercentageOfCapitalFunds:
                                objStrTableArray[rowNo, 65] = (Convert.ToDouble(objSubmission.PropPubStrValue) * 100).ToString();
                                break;

                            case constExposureThroughOverseasBranchesOfIndianBanksOutOfTotalExposure:
                                objStrTableArray[rowNo, 66] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOfAggregateProvisionsHeldForNPAs:
                                objStrTableArray[rowNo, 67] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constDICGCAndOtherClaims:
                                objStrTableArray[rowNo, 68] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountOfUnsecuredAmountOutstandingOfTotalAmountOutstanding:
                                objStrTableArray[rowNo, 69] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constBalanceInCurrentAccounts:
                                objStrTableArray[rowNo, 70] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constAmountWrittenOffOutstandingInTheBooksOfTheBank:
                                objStrTableArray[rowNo, 71] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constDateWhenPrudentiallyOrTechnicallyWrittenOff:
                                objStrTableArray[rowNo, 72] = objSubmission.PropPubStrValue;
                                break;

                            case constWriteOffThroughSettlement:
                                objStrTableArray[rowNo, 73] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constOtherWriteOffs:
                                objStrTableArray[rowNo, 74] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constAggregateWriteOffs:
                                objStrTableArray[rowNo, 75] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                        }
                    }

                    rowNo = rowNo + 1;
                }
                Excelws = objBook.Sheets["Sec-1 Exp_LargeBorr"] as Excel.Worksheet;
                Excelws.Activate();
                // The total row sits directly above the first borrower row, which starts at row
                // 20.
                objRange = Excelws.get_Range("A19", "BX19");
                objRange.Value2 = objStrTableArray;
                #endregion
                #region Write Off
                // Sec-2 starts with a fresh suffix list. Nothing from the Sec-1 loops carries over
                // except the two parsed lists.
                contexts = new List<string>();

                rowCount = 0;
                // Write-off rows need at least six typed dimensions and exactly one explicit
                // member. Unlike the current-account and non-cooperative filters, this one does
                // not check which member it is.
                FilterWriteOffContext = LstctxContext.Where(x => x.PropPubLstDimDom != null && x.PropPubLstTypedDimDom.Count() >= 6).ToList();

                if (FilterWriteOffContext.Count() > 0)
                {
                    // Sec-1 took contexts with two explicit members, and this loop takes only
                    // those with exactly one, so no context fills both tables.
                    foreach (var item in FilterWriteOffContext.Where(x => x.PropPubLstDimDom.Count() == 1))
                    {
                        // Ids with any other prefix, such as "fromto_", are not taken for
                        // write-off rows.
                        if (item.PropPubStrContextID.StartsWith("asof_"))
                        {
                            contexts.Add(item.PropPubStrContextID.Remove(0, 5));
                            rowCount = rowCount + 1;
                        }
                    }
                }

                // 16 columns, A through P. Column 0 is the serial number, columns 1 to 6 come from
                // typed dimensions (there is no lead bank column here), and columns 7 to 15 come
                // from facts.
                ObjStrtable = new string[rowCount, 16];
            
                writeOffRowNo = 0;

                foreach (var item in contexts)
                {
                    var cText = item;
                    // The serial number is 1-based, counted within the write-off rows.
                    ObjStrtable[writeOffRowNo, 0] = Convert.ToString(writeOffRowNo + 1);
                    // Facts are joined by the same suffix rule as in Sec-1, so a borrower's
                    // write-off facts must share the context's date and parts.
                    FilterContextSumission = LstRenderer.Where(x => x.PropPubStrContextRef.EndsWith(cText)).ToList();

                    var Filtercontext = LstctxContext.Where(x => x.PropPubStrContextID.EndsWith(cText)).First();

                    foreach (var Segment in Filtercontext.PropPubLstTypedDimDom)
                    {
                        switch (Segment.PropPubIntDimensionHashCode)
                        {
                            // Typed values go to columns B to G here: PAN, customer name,
                            // GroupBorrowerCode, GroupAxis, IndustryCodeAxis and IndustryNameAxis.
                            // This layout has no gap like the one Sec-1 leaves at columns D and E.
                            case constCustomerPermanentAccountNumberAxis:
                                ObjStrtable[writeOffRowNo, 1] = Segment.PropPubStrDomain;
                                break;
                            case constCustomerNameAxis:
                                ObjStrtable[writeOffRowNo, 2] = Segment.PropPubStrDomain;
                                break;
                            case constGroupBorrowerCode:
                                ObjStrtable[writeOffRowNo, 3] = Segment.PropPubStrDomain;
                                break;
                            case constGroupAxis:
                                ObjStrtable[writeOffRowNo, 4] = Segment.PropPubStrDomain;
                                break;
                            case constIndustryCodeAxis:
                                ObjStrtable[writeOffRowNo, 5] = Segment.PropPubStrDomain;
                                break;
                            case constIndustryNameAxis:
                                ObjStrtable[writeOffRowNo, 6] = Segment.PropPubStrDomain;
                                break;
                        }
                    }

                    foreach (var objSubmission in FilterContextSumission)
                    {
                        switch (objSubmission.PropPubIntPrimaryElementHashCode)
                        {

                            // Facts fill columns H to P. H to K and M are copied as text; L and N
                            // to P are amounts passed through ValueAfterDivision.
                            case constBorrowerClassificationMaster:
                                ObjStrtable[writeOffRowNo, 7] = objSubmission.PropPubStrValue;
                                break;

                            case constDateOfClassificationAsWilfulDefault:
                                ObjStrtable[writeOffRowNo, 8] = objSubmission.PropPubStrValue;
                                break;

                            case constWhetherClassifiedAsRFAOrFraud:
                                ObjStrtable[writeOffRowNo, 9] = objSubmission.PropPubStrValue;
                                break;

                            case constDateOfClassificationAsRFAOrFraud:
                                ObjStrtable[writeOffRowNo, 10] = objSubmission.PropPubStrValue;
                                break;

                            case constAmountWrittenOffOutstandingInTheBooksOfTheBank:
                                ObjStrtable[writeOffRowNo, 11] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constDateWhenPrudentiallyOrTechnicallyWrittenOff:
                                ObjStrtable[writeOffRowNo, 12] = objSubmission.PropPubStrValue;
                                break;

                            case constWriteOffThroughSettlement:
                                ObjStrtable[writeOffRowNo, 13] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constOtherWriteOffs:
                                ObjStrtable[writeOffRowNo, 14] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constAggregateWriteOffs:
                                ObjStrtable[writeOffRowNo, 15] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                        }
                    }

                    writeOffRowNo = writeOffRowNo + 1;
                }
                Excelws = objBook.Sheets["Sec-2 WriteOff"] as Excel.Worksheet;
                Excelws.Activate();
                // Rows start at 12, so two write-off borrowers fill A12:P13.
                objRange = Excelws.get_Range("A12", ("P" + (writeOffRowNo + 11)));
                objRange.Value2 = ObjStrtable;

                contexts = new List<string>();

                // Return-level write-off totals have no typed members and one explicit member, and
                // are written as the single row 10.
                FilterWriteOffTotalContext = LstctxContext.Where(x => x.PropPubLstDimDom != null && x.PropPubLstTypedDimDom.Count() == 0).ToList();

                count1 = 0;
                // This filter does not check which explicit member a context has. A
                // current-account total context, which also has no typed members and one explicit
                // member, is therefore collected here too, and its facts write to this row only
                // for codes that appear in this switch.
                if (FilterWriteOffTotalContext.Count() > 0)
                {
                    foreach (var item in FilterWriteOffTotalContext.Where(x => x.PropPubLstDimDom.Count() == 1))
                    {

                        if (item.PropPubStrContextID.StartsWith("asof_"))
                        {
                            contexts.Add(item.PropPubStrContextID.Remove(0, 5));
                            count1 = count1 + 1;
                        }
                    }
                }
                // A single row rebuilt from nulls, so no borrower values remain in it.
                ObjStrtable = new string[1, 16];
               
                writeOffRowNo = 0;

                // This loop never advances writeOffRowNo. Every collected context writes row 0,
                // and a later context overwrites the columns an earlier one set.
                foreach (var item in contexts)
                {
                    var cText = item;
                    FilterContextSumission = LstRenderer.Where(x => x.PropPubStrContextRef.EndsWith(cText)).ToList();

                    var Filtercontext = LstctxContext.Where(x => x.PropPubStrContextID.EndsWith(cText)).First();

                    foreach (var Segment in Filtercontext.PropPubLstTypedDimDom)
                    {
                        switch (Segment.PropPubIntDimensionHashCode)
                        {
                            case constCustomerPermanentAccountNumberAxis:
                                ObjStrtable[writeOffRowNo, 0] = Segment.PropPubStrDomain;
                                break;
                            case constCustomerNameAxis:
                                ObjStrtable[writeOffRowNo, 1] = Segment.PropPubStrDomain;
                                break;
                            case constGroupBorrowerCode:
                                ObjStrtable[writeOffRowNo, 2] = Segment.PropPubStrDomain;
                                break;
                            case constGroupAxis:
                                ObjStrtable[writeOffRowNo, 3] = Segment.PropPubStrDomain;
                                break;
                            case constIndustryCodeAxis:
                                ObjStrtable[writeOffRowNo, 4] = Segment.PropPubStrDomain;
                                break;
                            case constIndustryNameAxis:
                                ObjStrtable[writeOffRowNo, 5] = Segment.PropPubStrDomain;
                                break;
                        }
                    }

                    foreach (var objSubmission in FilterContextSumission)
                    {
                        switch (objSubmission.PropPubIntPrimaryElementHashCode)
                        {

                            // The fact columns match those of the borrower rows, H to P, while the
                            // typed-value columns here sit one index lower.
                            case constBorrowerClassificationMaster:
                                ObjStrtable[writeOffRowNo, 7] = objSubmission.PropPubStrValue;
                                break;

                            case constDateOfClassificationAsWilfulDefault:
                                ObjStrtable[writeOffRowNo, 8] = objSubmission.PropPubStrValue;
                                break;

                            case constWhetherClassifiedAsRFAOrFraud:
                                ObjStrtable[writeOffRowNo, 9] = objSubmission.PropPubStrValue;
                                break;

                            case constDateOfClassificationAsRFAOrFraud:
                                ObjStrtable[writeOffRowNo, 10] = objSubmission.PropPubStrValue;
                                break;

                            case constAmountWrittenOffOutstandingInTheBooksOfTheBank:
                                ObjStrtable[writeOffRowNo, 11] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;


                            case constDateWhenPrudentiallyOrTechnicallyWrittenOff:
                                ObjStrtable[writeOffRowNo, 12] = objSubmission.PropPubStrValue;
                                break;

                            case constWriteOffThroughSettlement:
                                ObjStrtable[writeOffRowNo, 13] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constOtherWriteOffs:
                                ObjStrtable[writeOffRowNo, 14] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                            case constAggregateWriteOffs:
                                ObjStrtable[writeOffRowNo, 15] = ValueAfterDivision(objSubmission.PropPubStrValue, intprecision).ToString();
                                break;

                        }
                    }
                }
                Excelws = objBook.Sheets["Sec-2 WriteOff"] as Excel.Worksheet;
                Excelws.Activate();
                // One row spanning A to P; column 6 gets no value in this row.
                objRange = Excelws.get_Range("A10", "P10");
                objRange.Value2 = ObjStrtable;

                #endregion

                #region Current Account

                objListContext = new List<string>();

                // Current-account contexts have exactly two typed dimensions. Only the PAN and
                // customer name axes are copied from them.
                LstObjContext = LstctxContext.Where(x => x.PropPubLstDimDom != null && x.PropPubLstTypedDimDom.Count() == 2).ToList();

                rowCount = 0;
                if (LstObjContext.Count() > 0)
                {
                    // The explicit member is detected by searching for its local name inside the
                    // context id. The context ids in the instance must therefore carry
                    // "ReportingOfBalanceInCurrentAccountMember" for an account to be listed.
                    foreach (var item in LstObjContext.Where(x => x.PropPubLstDimDom.Count() == 1 && x.PropPubStrContextID.Contains("ReportingOfBalanceInCurrentAccountMember")))
                    {
                        // Only "asof_" ids are taken. A current-account context with any other
                        // prefix is passed over even when its id contains the member name.
                        if (item.PropPubStrContextID.StartsWith("asof_"))
                        {
                            objListContext.Add(item.PropPubStrContextID.Remove(0, 5));
                            rowCount = rowCount + 1;
                        }
                    }
                }


                // 8 columns, A through H: serial number, PAN, name, total credits, total debits,
                // balance, CC/OD flag and the OnlyCurrentAccount value.
                objStrTableArray = new string[rowCount, 8];
                Index = 0;

                foreach (var item in objListContext)
                {
                    var cText = item;
                    FilterCurrAccSubmission = LstRenderer.Where(x => x.PropPubStrContextRef.EndsWith(cText)).ToList();


                    // The first context whose id ends with the suffix supplies the PAN and
                    // customer name.
                    var Filtercontext_ = LstctxContext.Where(x => x.PropPubStrContextID.EndsWith(cText)).First();
                    // Serial numbers count only the current-account rows, starting from 1.
                    objStrTableArray[Index, 0] = Convert.ToString(Index + 1);
                    foreach (var Segment in Filtercontext_.PropPubLstTypedDimDom)
                    {
                        switch (Segment.PropPubIntDimensionHashCode)
                        {

                            // Any other typed dimension in these contexts is ignored, so only
                            // columns B and C come from the context.
                            case constCustomerPermanentAccountNumberAxis:
                                objStrTableArray[Index, 1] = Segment.PropPubStrDomain;
                                break;
                            case constCustomerNameAxis:
                                objStrTableArray[Index, 2] = Segment.PropPubStrDomain;
                                break;
                        }
                    }

                    foreach (var objRenderer in FilterCurrAccSubmission)
                    {
                        switch (objRenderer.PropPubIntPrimaryElementHashCode)
                        {

                            // Credits, debits and balance go through ValueAfterDivision. The CC/OD
                            // flag and OnlyCurrentAccount are copied as filed.
                            case constTotalCreditSummationDuringTheReportingPeriod:
                                objStrTableArray[Index, 3] = ValueAfterDivision(objRenderer.PropPubStrValue, intprecision).ToString();
                                break;

                            case constTotalDebitSummationDuringTheReportingPeriod:
                                objStrTableArray[Index, 4] = ValueAfterDivision(objRenderer.PropPubStrValue, intprecision).ToString();
                                break;

                            case constBalanceInCurrentAccounts:
                                objStrTableArray[Index, 5] = ValueAfterDivision(objRenderer.PropPubStrValue, intprecision).ToString();
                                break;
                            case constWhetherHavingCCOrODFacility:
                                objStrTableArray[Index, 6] = objRenderer.PropPubStrValue;
                                break;

                            case constOnlyCurrentAccount:
                                objStrTableArray[Index, 7] = objRenderer.PropPubStrValue;
                                break;
                        }
                    }
                    Index = Index + 1;
                }
                Excelws = objBook.Sheets["Sec-3_CurrAcc"] as Excel.Worksheet;
                Excelws.Activate();
                // Rows start at 29, so four accounts fill A29:H32.
                objRange = Excelws.get_Range("A29", "H" + (Index + 28));
                objRange.Value2 = objStrTableArray;

                objListContext = new List<string>();

                // Current-account totals come from contexts without typed members and go to the
                // single row 27.
                LstObjContext = LstctxContext.Where(x => x.PropPubLstDimDom != null && x.PropPubLstTypedDimDom.Count() == 0).ToList();
                count = 0;
                if (LstObjContext.Count() > 0)
                {
                    // Same member-name test as for the account rows, applied to contexts without
                    // typed members.
                    foreach (var item in LstObjContext.Where(x => x.PropPubLstDimDom.Count() == 1 && x.PropPubStrContextID.Contains("ReportingOfBalanceInCurrentAccountMember")))
                    {
                        if (item.PropPubStrContextID.StartsWith("asof_"))
                        {
                            objListContext.Add(item.PropPubStrContextID.Remove(0, 5));
                            count = count + 1;
                        }
                    }
                }

                // A fresh one-row array. The account rows have already been written to the sheet,
                // so reusing the variable loses nothing.
                objStrTableArray = new string[1, 8];
                Index = 0;

                foreach (var item in objListContext)
                {
                    var cText = item;
                    FilterCurrAccSubmission = LstRenderer.Where(x => x.PropPubStrContextRef.EndsWith(cText)).ToList();


                    var Filtercontext_ = LstctxContext.Where(x => x.PropPubStrContextID.EndsWith(cText)).First();
                    foreach (var Segment in Filtercontext_.PropPubLstTypedDimDom)
                    {
                        switch (Segment.PropPubIntDimensionHashCode)
                        {

                            case constCustomerPermanentAccountNumberAxis:
                                objStrTableArray[Index, 1] = Segment.PropPubStrDomain;
                                break;
                            case constCustomerNameAxis:
                                objStrTableArray[Index, 2] = Segment.PropPubStrDomain;
                                break;
                        }
                    }

                    foreach (var objRenderer in FilterCurrAccSubmission)
                    {
                        switch (objRenderer.PropPubIntPrimaryElementHashCode)
                        {

                            case constTotalCreditSummationDuringTheReportingPeriod:
                                objStrTableArray[Index, 3] = ValueAfterDivision(objRenderer.PropPubStrValue, intprecision).ToString();
                                break;

                            case constTotalDebitSummationDuringTheReportingPeriod:
                                objStrTableArray[Index, 4] = ValueAfterDivision(objRenderer.PropPubStrValue, intprecision).ToString();
                                break;

                            case constBalanceInCurrentAccounts:
                                objStrTableArray[Index, 5] = ValueAfterDivision(objRenderer.PropPubStrValue, intprecision).ToString();
                                break;
                            case constWhetherHavingCCOrODFacility:
                                objStrTableArray[Index, 6] = objRenderer.PropPubStrValue;
                                break;

                            case constOnlyCurrentAccount:
                                objStrTableArray[Index, 7] = objRenderer.PropPubStrValue;
                                break;

                        }
                    }
                    Index = Index + 1;
                }
                Excelws = objBook.Sheets["Sec-3_CurrAcc"] as Excel.Worksheet;
                Excelws.Activate();
                // One row, A27:H27. Column A gets no serial number in this row.
                objRange = Excelws.get_Range("A27", "H27");
                objRange.Value2 = objStrTableArray;

                #endregion

                objListContext = new List<string>();

                // Non-cooperative borrower contexts need one explicit member and an id containing
                // "ReportingOfNonCooperativeBorrowersMember". "asof_" contexts are taken with two
                // or three typed members; "fromto_" contexts only with three.
                LstctxNonCoopContext = LstctxContext.Where(x => x.PropPubLstDimDom != null && (x.PropPubLstTypedDimDom.Count() == 2 || x.PropPubLstTypedDimDom.Count() == 3)).ToList();
                nonCoopRowCount = 0;
                if (LstctxNonCoopContext.Count() > 0)
                {
                    // An id with neither prefix is dropped, even when the member name and the
                    // counts match.
                    foreach (var item in LstctxNonCoopContext.Where(x => x.PropPubLstDimDom.Count() == 1 && x.PropPubStrContextID.Contains("ReportingOfNonCooperativeBorrowersMember")))
                    {
                        if (item.PropPubStrContextID.StartsWith("asof_"))
                        {
                            objListContext.Add(item.PropPubStrContextID.Remove(0, 5));
                            nonCoopRowCount = nonCoopRowCount + 1;
                        }
                      
                       else if (item.PropPubStrContextID.StartsWith("fromto_") && item.PropPubLstTypedDimDom.Count() == 3)
                        {
                            // "fromto_" is seven characters. The remaining suffix is matched
                            // against fact contextRefs in the same way as the "asof_" suffixes.
                            objListContext.Add(item.PropPubStrContextID.Remove(0, 7));
                            // A "fromto_" suffix keeps both dates, so it matches only facts whose
                            // contextRef ends with the same pair of dates followed by the same
                            // parts.
                            nonCoopRowCount = nonCoopRowCount + 1;
                        }

                        

                    }
                }


                // No serial column here: column 0 is PAN, 1 name, 2 aggregate exposure, 3
                // aggregate amount outstanding, 4 reasons, 5 director name, 6 DIN and 7 director
                // status.
                objStrNonCoopArray = new string[nonCoopRowCount, 8];
                nonCoopRowNo = 0;

                // Rows follow collection order, with "asof_" and "fromto_" contexts interleaved as
                // they appear in the instance.
                foreach (var item in objListContext)
                {
                    var cText = item;
                    FilterContextSumission = LstRenderer.Where(x => x.PropPubStrContextRef.EndsWith(cText)).ToList();


                    // For a "fromto_" suffix, this finds the first context whose id ends with both
                    // dates and the parts.
                    var Filtercontext_ = LstctxContext.Where(x => x.PropPubStrContextID.EndsWith(cText)).First();
                    foreach (var Segment in Filtercontext_.PropPubLstTypedDimDom)
                    {
                        switch (Segment.PropPubIntDimensionHashCode)
                        {

                            case constCustomerPermanentAccountNumberAxis:
                                objStrNonCoopArray[nonCoopRowNo, 0] = Segment.PropPubStrDomain;
                                break;
                            case constCustomerNameAxis:
                                objStrNonCoopArray[nonCoopRowNo, 1] = Segment.PropPubStrDomain;
                                break;
                            case constNameOfDirectorAxis:
                                // The director name comes from the typed member value, while DIN
                                // and status come from facts in the same context.
                                objStrNonCoopArray[nonCoopRowNo, 5] = Segment.PropPubStrDomain;
                                break;
                        }
                    }

                    foreach (var objRenderer in FilterContextSumission)
                    {
                        switch (objRenderer.PropPubIntPrimaryElementHashCode)
                        {

                            // AggregateExposure and AggregateAmountOutstanding go through
                            // ValueAfterDivision into columns C and D. The reasons, DIN and
                            // StatusOfDirectorMaster values are copied as text.
                            case constAggregateExposure:
                                objStrNonCoopArray[nonCoopRowNo, 2] = ValueAfterDivision(objRenderer.PropPubStrValue, intprecision).ToString();
                                break;

                            case constAggregateAmountOutstanding:
                                objStrNonCoopArray[nonCoopRowNo, 3] = ValueAfterDivision(objRenderer.PropPubStrValue, intprecision).ToString();
                                break;

                            case constReasonsForCategorisingAsNonCooperativeBorrower:
                                objStrNonCoopArray[nonCoopRowNo, 4] = objRenderer.PropPubStrValue;
                                break;
                            case constDirectorIdentificationNumber:
                                objStrNonCoopArray[nonCoopRowNo, 6] = objRenderer.PropPubStrValue;
                                break;
                            case constStatusOfDirectorMaster:
                                objStrNonCoopArray[nonCoopRowNo, 7] = objRenderer.PropPubStrValue;
                                break;
                                
                        }
                    }
                    nonCoopRowNo = nonCoopRowNo + 1;
                }
                Excelws = objBook.Sheets["Sec-4 NonCo-op Borr"] as Excel.Worksheet;
                Excelws.Activate();
                // Rows start at 7, so two non-cooperative borrowers fill A7:H8.
                objRange = Excelws.get_Range("A7", "H" + (nonCoopRowNo + 6));
                objRange.Value2 = objStrNonCoopArray;


                // The output name comes from the instance file name: "Bank_Instance.xml" becomes
                // "Bank_Render.xlsx". Replace removes every occurrence of the extension text, not
                // only the trailing one. "_Instance" is likewise replaced wherever it appears.
                // Only this file name is returned, not the folder.
                Excelpath = new FileInfo(StrInstancePath).Name.Replace(new FileInfo(StrInstancePath).Extension, "").Replace("_Instance", "_Render") + ".xlsx";

                // The output folder is RepositoryPath + RenderPath + return id, joined without
                // separators, and is created on first use. Both branches save to the same path.
                if (!(Directory.Exists(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["RenderPath"] + IntReturnId.ToString())))
                {
                    // Directory.CreateDirectory also creates any missing parent folders in the
                    // joined path.
                    Directory.CreateDirectory(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["RenderPath"] +  IntReturnId.ToString());
                    // An explicit backslash separates the return-id folder from the file name.
                    objBook.SaveAs(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["RenderPath"] + IntReturnId.ToString()+@"\" + Excelpath);
                }
                else
                    objBook.SaveAs(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["RenderPath"] + IntReturnId.ToString()+@"\" + Excelpath);
                                                
                // The success path closes the workbook, quits Excel and releases both here, setting
                // them to null. The finally block then finds them null and skips its own cleanup,
                // including ExcelKiller.
                if (objBook != null)
                {
                    // After SaveAs the workbook has no unsaved changes, and false keeps Close from
                    // prompting.
                    objBook.Close(false);
                    Marshal.ReleaseComObject(objBook);
                    objBook = null;
                }
                if (ObjExcel != null)
                {
                    // Quit is called before the release, while the COM reference is still valid.
                    ObjExcel.Quit();
                    Marshal.ReleaseComObject(ObjExcel);
                    ObjExcel = null;
                }
                // Collects the runtime wrappers for sheets and ranges, which were not released one
                // by one, so Excel can drop its references to them.
                GC.Collect();
                // The caller receives only the name. The full path is RepositoryPath + RenderPath
                // + return id + backslash + this name.
                return Excelpath;
            }
            catch (Exception e)
            {
                // The finally block runs before the exception leaves the method, so Excel is
                // cleaned up after any failure inside the try block.
                throw e;
            }
            finally
            {
                #region Clean up

                // Non-null objects reach this point only when an exception was thrown before the
                // success-path cleanup. Close(false) discards unsaved changes, so Excel does not
                // ask whether to save.
                if (objBook != null)
                {
                    objBook.Close(false);
                    Marshal.ReleaseComObject(objBook);
                    objBook = null;
                }
                if (ObjExcel != null)
                {
                    // The process is ended while the COM object is still usable, because
                    // ExcelKiller reads Hwnd from it. The release that follows only drops the
                    // runtime wrapper.
                    ExcelKiller(ObjExcel);
                }
                // Checked separately so the release runs only after ExcelKiller has finished
                // reading Hwnd from the object. Quit is not called on this path; the process is
                // ended directly.
                if (ObjExcel != null)
                {
                    Marshal.ReleaseComObject(ObjExcel);
                    ObjExcel = null;
                }
                // Runs on both paths. On the success path it is a second collection after the one
                // made before return.
                GC.Collect();

                #endregion
            }

         }
        /// <summary>
        /// Ends only the Excel process that owns eobj's main window, identified through that window
        /// handle. Other Excel processes on the machine are compared by id and left running.
        /// </summary>
        private void ExcelKiller(Microsoft.Office.Interop.Excel.Application eobj)
        {
            uint excelProcessId;
            Process[] excelProc;
            // Hwnd is an int in the interop type. It is widened to IntPtr for the Win32 call.
            IntPtr hwnd = (System.IntPtr)eobj.Hwnd;
            // Fills excelProcessId with the id of the process that created the window. The
            // returned thread id is not used.
            GetWindowThreadProcessId(hwnd, out excelProcessId);
            // Every process named Excel is listed, but only the one whose id equals the window
            // owner's id is ended. If none matches, nothing is killed.
            excelProc = Process.GetProcessesByName("Excel");
            foreach (Process p in excelProc)
                if (p.Id == excelProcessId) p.Kill();
        }

        private double ValueAfterDivision(string StrValue, int divider)
        {
            // The int divider is widened to double, so fractions survive: "150000" divided by
            // 100000 gives 1.5, not 1.
            return Convert.ToDouble(StrValue) / divider;
        }

        /// <summary>
        /// Win32 call used by ExcelKiller to turn a window handle into a process id.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        
        /// <summary>
        /// Dimension and Element Xml Parsing
        /// </summary>
        /// <param name="StrInstancePath"></param>
        /// <returns></returns>
        public List<ClsContext> FunPubGetSegment( string StrInstancePath)
        {
            // Builds one ClsContext per context element under the root. Both dimension lists are
            // assigned only when a segment is found. Callers read a null PropPubLstDimDom as "no
            // segment" and exclude those contexts from every table.
            XDocument parantdoc = null;
                     
            // Only the load is guarded. A FileNotFoundException is rethrown with its stack trace,
            // and other errors, such as malformed XML, also reach the caller because nothing else
            // catches them.
            try
            {
                // DTDs are ignored and no external resource is resolved, so schema references in
                // the instance are not fetched. Whitespace-only text nodes are dropped, so a typed
                // member's Value holds only its text content, without indentation.
                using (XmlReader objReader = XmlReader.Create(StrInstancePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null, IgnoreWhitespace = true }))
                {
                    // XDocument.Load reads the whole instance into memory; the reader is disposed
                    // when the using block ends.
                    parantdoc = XDocument.Load(objReader);
                }
            }
            catch (FileNotFoundException e)
            {
                throw;
            }
            
            // Only direct children of the root are scanned. Contexts are matched by local name
            // whatever their prefix, and a context without an id attribute is skipped.
            var XLinqResult = parantdoc.Elements().Elements().Where(p => p.Attribute("id") != null && p.Name.LocalName == "context");


            List<ClsContext> context = new List<ClsContext>();

            foreach (XElement node in XLinqResult)
            {

                // A fresh object per context. Its dimension lists are set only inside the segment
                // branch below.
                ClsContext objContext = new ClsContext();


                // The id keeps its "asof_" or "fromto_" prefix. CRILCRendering strips that prefix
                // when it builds suffixes.
                objContext.PropPubStrContextID = node.Attribute("id").Value;

                // New lists for every context, so members of one context never appear in another.
                List<ClsDimDom> ObjLstClsDimDom = new List<ClsDimDom>();
                List<ClsDimDom> ObjLstClsTypedDimDom = new List<ClsDimDom>();

                // Grandchildren of the context are scanned, which is the level of a segment placed
                // inside entity.
                foreach (XElement objelement in node.Elements().Elements())
                {


                    // Only grandchildren named segment are read; any other grandchild adds no
                    // members.
                    if (objelement.Name.LocalName == "segment")
                    {
                        // Each child of the segment is treated either as a typed member or, for
                        // any other element name, as an explicit member.
                        foreach (XElement segelement in objelement.Elements())
                        {
                            // A typed member's value is the text of its child element.
                            // PropPubStrDomainMember keeps that child's local name.
                            if (segelement.Name.LocalName == "typedMember")
                            {
                                // The dimension QName is split on the colon: "ns:CustomerNameAxis"
                                // gives "CustomerNameAxis". A name without a prefix throws
                                // IndexOutOfRangeException.
                                ObjLstClsTypedDimDom.Add(new ClsDimDom
                                {
                                    PropPubStrDimension = segelement.Attribute("dimension").Value.Split(':')[1],
                                    PropPubIntDimensionHashCode = PubPropDictionary[segelement.Attribute("dimension").Value.Split(':')[1]],
                                    PropPubStrDomain = segelement.Value,
                                     PropPubStrDomainMember=segelement.HasElements? segelement.Elements().First().Name.LocalName : null
                               });

                            }
                            else
                            {
                                // Explicit members with an unmapped dimension are kept with code 0
                                // rather than dropped. They still count toward
                                // PropPubLstDimDom.Count, which the section filters compare with 1
                                // and 2.
                                ushort IntDimensionHashCode = 0;
                                if (!PubPropDictionary.TryGetValue(segelement.Attribute("dimension").Value.Split(':')[1], out IntDimensionHashCode))
                                {

                                }

                                // The member value is also a QName: "ns:SomeMember" is stored as
                                // "SomeMember". A value without a colon throws
                                // IndexOutOfRangeException.
                                ObjLstClsDimDom.Add(new ClsDimDom
                                {
                                    PropPubStrDimension = segelement.Attribute("dimension").Value.Split(':')[1],
                                    PropPubIntDimensionHashCode = IntDimensionHashCode,
                                    PropPubStrDomain = segelement.Value.Split(':')[1],
                                     PropPubStrDomainMember=segelement.HasElements? segelement.Elements().First().Name.LocalName : null
                                });
                            }
                        }

                        // Assigned even when the segment has no children. A segment with no
                        // members therefore yields two empty lists rather than null, and no
                        // section takes such a context, because every filter needs one or two
                        // explicit members.
                        objContext.PropPubLstTypedDimDom = ObjLstClsTypedDimDom;
                        objContext.PropPubLstDimDom = ObjLstClsDimDom;
                    }
                }


                // Every context is added, with or without a segment, so the list length equals the
                // number of contexts under the root.
                context.Add(objContext);

            }
            // Document order is kept, and it becomes the row order in CRILCRendering.
            return context;
        }

        /// <summary>
        /// Xml data parsing
        /// </summary>
        /// <param name="StrInstancePath"></param>
        /// <returns></returns>
        public List<ClsContextRef> FunPubXBRLRendererProcessar(string StrInstancePath)
        {
            // Builds one ClsContextRef per fact, meaning each root child that has a contextRef
            // attribute. Dimensions are read from the parts of the contextRef string, not from the
            // context element. Any exception raised in this method reaches the caller.
            try
            {
                XDocument xmldocSchema = null;

                // The instance is loaded a second time, apart from FunPubGetSegment, with the same
                // reader settings.
                try
                {
                    using (XmlReader objReader = XmlReader.Create(StrInstancePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null, IgnoreWhitespace = true }))
                    {
                        xmldocSchema = XDocument.Load(objReader);
                    }
                }                
                catch (FileNotFoundException e)
                {
                    throw;
                }                                
                // Facts nested below other elements are not seen, and root children without
                // contextRef, such as contexts and units, are skipped.
                var XLinqResult = (xmldocSchema.Elements().Elements().Where(p => p.Attribute("contextRef") != null));
                // One entry per fact, in document order.
                List<ClsContextRef> context = new List<ClsContextRef>();
                string[] strSplit = null;

                foreach (XElement node in XLinqResult)
                {
                    // A new list per fact, so parts of one contextRef never carry into the next.
                    List<ClsDimDom> LstContextElements = new List<ClsDimDom>();
                    ClsContextRef objContext = new ClsContextRef();
                    // The fact's own contextRef is split on underscores, and its parts stand in
                    // for the context's dimensions. With parts A and B, "asof_D_A_B" gives
                    // PropPubStrToDate D and two entries, A and B. "fromto_T_F_A" gives
                    // PropPubStrToDate T, PropPubStrFromDate F and one entry, A. A contextRef with
                    // fewer parts than the prefix implies throws IndexOutOfRangeException.
                    strSplit = node.Attribute("contextRef").Value.Split('_');

                    // A contextRef that starts with neither "asof" nor "fromto" leaves both dates
                    // unset and the dimension list empty. Such a fact therefore counts as
                    // undimensioned and can reach General Information.
                    if (strSplit[0] == "asof")
                    {
                        objContext.PropPubStrToDate = strSplit[1];

                        // Parts from index 2 onward follow the date. For a bare asof_D the loop
                        // runs zero times and the list stays empty.
                        for (int IntIndex = 2; IntIndex < strSplit.Length; IntIndex++)
                        {
                            // Parts containing "OOOOOOOO" are not added. Only the remaining parts
                            // count toward PropPubLstDimDom.Count. General Information and the
                            // RegulatoryCapital and CapitalInfusion cells choose their facts by
                            // that count being zero.
                            if (!strSplit[IntIndex].Contains("OOOOOOOO"))
                                LstContextElements.Add(new ClsDimDom { PropPubStrDimension = "", PropPubIntDimensionHashCode = 0, PropPubStrDomain = strSplit[IntIndex], PropPubStrDomainMember = "" });
                        }
                    }
                    else if (strSplit[0] == "fromto")
                    {
                        objContext.PropPubStrToDate = strSplit[1];
                        objContext.PropPubStrFromDate = strSplit[2];

                        // Counting starts at 3 because a "fromto" reference carries two dates.
                        for (int IntIndex = 3; IntIndex < strSplit.Length; IntIndex++)
                        {
                            // Splitting the attribute again gives the same parts as strSplit, so
                            // this test matches the one in the asof loop.
                            if (!node.Attribute("contextRef").Value.Split('_')[IntIndex].Contains("OOOOOOOO"))
                                LstContextElements.Add(new ClsDimDom { PropPubStrDimension = "", PropPubIntDimensionHashCode = 0, PropPubStrDomain = node.Attribute("contextRef").Value.Split('_')[IntIndex], PropPubStrDomainMember = "" });
                        }
                    }

                    // unitRef and decimals default to an empty string when absent; the footnote id
                    // defaults to null.
                    objContext.PropPubUnit = node.Attribute("unitRef") != null ? node.Attribute("unitRef").Value : "";

                    objContext.PropPubDecimals = node.Attribute("decimals") != null ? node.Attribute("decimals").Value : "";
                    // The local name drops any prefix, so elements from different namespaces with
                    // the same local name get the same code.
                    objContext.PropPubStrPrimaryElement = node.Name.LocalName;
                    ushort intPrimaryElementHashCode = 0;
                    // Unmapped element names keep code 0 and are still added to the list. They
                    // match no switch case, but the EndsWith selections for RegulatoryCapital and
                    // CapitalInfusion go by name and can still pick them up.
                    if (!PubPropDictionary.TryGetValue(node.Name.LocalName, out intPrimaryElementHashCode))
                    {

                    }

                    objContext.PropPubIntPrimaryElementHashCode = intPrimaryElementHashCode;
                    // The full contextRef is kept. CRILCRendering's EndsWith joins compare against
                    // this string.
                    objContext.PropPubStrContextRef = node.Attribute("contextRef").Value;
                    // XElement.Value joins the text of all descendants; for a simple fact that is
                    // its text content.
                    objContext.PropPubStrValue = node.Value;
                    // The fact's own id attribute, when present.
                    objContext.PropPubStrFootNoteId = node.Attribute("id") != null ? node.Attribute("id").Value : null;
                    objContext.PropPubLstDimDom = LstContextElements;

                    context.Add(objContext);
                }

                return context;
            }
            catch (Exception e)
            {
                // throw; rethrows the same exception with its original stack trace.
                throw;
            }
        }

    }
}
