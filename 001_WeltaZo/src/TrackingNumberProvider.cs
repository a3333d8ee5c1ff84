/*
 * Produces the PRO or tracking number for one package of a shipment, following the carrier account
 * properties returned by GetVendorProperties. BuildProNumber picks one of four outcomes: no
 * number, a generated and reserved tracking number, a number reused from an already shipped
 * package, or the next value of a database sequence with check digit, prefix and suffix added.
 * Tracking numbers are generated in batches of three candidates, and a stored procedure is asked
 * to reserve one; an empty answer triggers another batch. Sequence values come from a second
 * stored procedure keyed by site, carrier and account.
 */
using App.Shipping.Support;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;

/// <summary>
/// 通用运输商处理管理类
/// </summary>
internal class TrackingNumberProvider : ShipmentPackageBase
{
    public TrackingNumberProvider(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }
    /// <summary>
    /// 获取运单号
    /// </summary>
    /// <returns></returns>
    public override string BuildProNumber() 
    {
        // Without account properties there is no configuration to follow, so no number is
        // produced.
        GenAccountProperties carrierAccountAttributes = this.GetVendorProperties<GenAccountProperties>();
        if (carrierAccountAttributes == null)
        {
            return string.Empty;
        }
        if (carrierAccountAttributes.TrackingNumberType == TrackingNumberTypeOption.DoNotUseTrackingNumber)
        {
            return string.Empty;
        }
        // The carrier tracking path returns here regardless of ProNumberRequired, so the PRO
        // settings below apply only to the other tracking types.
        if (carrierAccountAttributes.TrackingNumberType == TrackingNumberTypeOption.UseCarrierTrackingNumber)
        {
            return this.AllocateTrackingNumber(carrierAccountAttributes.TrackingNumberForm, carrierAccountAttributes.TrackingNumberPrefix);
        }
        // A null ProNumberRequired counts as not required.
        if (!(carrierAccountAttributes.ProNumberRequired ?? false))
        {
            return string.Empty;
        }
        if (carrierAccountAttributes.ProNumberLevel == ProNumberAssignmentOption.SingleFreightLine)
        {
            // On a single freight line, the first package in list order that is shipped and has a
            // non-empty tracking number supplies the number. If no package qualifies, a new
            // sequence number is drawn below.
            foreach (Package package in base.Shipment.ShipmentInfo.Packages)
            {
                if (package.Status == PackageStatus.Shipped && package.ShipResult != null && package.ShipResult.TrackingNumber.Length > 0)
                {
                    return package.ShipResult.TrackingNumber;
                }
            }
        }
        // The check digit is computed from the bare sequence value, before the prefix and suffix
        // are added.
        string proNumber = this.NextProNumberSequence();
        string checkDigit = this.CalculateCheckDigit(proNumber, carrierAccountAttributes.ProNumerCheckDigit);
        return this.FormatProNumber(carrierAccountAttributes.ProNumberFixedPrefix, proNumber, checkDigit, carrierAccountAttributes.ProNumberFixedSuffix);
    }
    
    /// <summary>
    /// 生成运单号
    /// </summary>
    /// <param name="prefix"></param>
    /// <param name="proNumber"></param>
    /// <param name="checkDigit"></param>
    /// <param name="suffix"></param>
    /// <returns></returns>
    protected string FormatProNumber(string prefix, string proNumber, string checkDigit, string suffix)
    {
        // Null parts format as empty text, so prefix "AB", number "1234", check digit "5" and a
        // null suffix give "AB12345".
        return string.Format("{0}{1}{2}{3}", prefix, proNumber, checkDigit, suffix);
    }
    /// <summary>
    /// 根据账户获取下一个运单序号
    /// </summary>
    /// <returns></returns>
    protected string NextProNumberSequence()
    {
        using (Bx.DatabaseClient dataEngine = new Bx.DatabaseClient(DataSources.WeltaZo))
        {
            WeltaZo.Data.StatementParameters dataParameters = new WeltaZo.Data.StatementParameters();
            dataParameters.Add("siteName", this.VendorProperties.SiteName);
            dataParameters.Add("@carrierAbbreviation", this.VendorProperties.CarrierAbbreviation);
            dataParameters.Add("accountNumber", this.VendorProperties.AccountNumber);
            object obj2 = dataEngine.ExecuteScalarProcedure("pelreto_Increment_Gen_ProNumber", dataParameters);//get运单号
            // A null, DBNull or empty result is raised as a full sequence rather than returned as
            // an empty number.
            if (obj2 == null || obj2 == DBNull.Value || obj2.ToString().Length == 0)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Validation.Shipment.ProNumberSequenceFull);
            }
            return obj2.ToString();
        }
    }
    /// <summary>
    /// 获取用户运单号
    /// </summary>
    /// <returns></returns>
    protected string AllocateTrackingNumber(TrackingNumberFormOption form, string prefix)
    {
        // The loop runs with attemptCount 0 through 3, so up to four batches (twelve candidates)
        // are tried before the exception. Only a success in the last batch, where attemptCount is
        // 3, is logged.
        int num = 3; //重试次数为3
        for (int attemptCount = 0; true; attemptCount ++)
        {
            //生成3个候选运单号
            string candidate1 = this.GenerateTrackingCandidate(form, prefix);
            string candidate2 = this.GenerateTrackingCandidate(form, prefix);
            string candidate3 = this.GenerateTrackingCandidate(form, prefix);
            // A non-empty result is the reserved number; an empty one makes the loop generate a
            // fresh batch.
            string str2 = this.ReserveTrackingNumber(candidate1, candidate2, candidate3);
            if (!string.IsNullOrEmpty(str2))
            {//生成用户运单号
                if (attemptCount > 2)
                {
                    new AccountEventLogger(this.VendorProperties).LogResult("Attempt count" + attemptCount.ToString(), true);
                }
                return str2;
            }
            if (attemptCount >= num)
            {
                throw new CarrierModuleException("Unable to allocate tracking number for " + this.VendorProperties.CarrierAbbreviation);
            }
        }
    }
    /// <summary>
    /// 获取tracking number
    /// </summary>
    /// <param name="form"></param>
    /// <param name="prefix"></param>
    /// <returns></returns>
    protected string GenerateTrackingCandidate(TrackingNumberFormOption form, string prefix)
    {
        switch (form)
        {
            case TrackingNumberFormOption.DateAlphaDigitNumeric:
                {
                    //发货日期（年份后两位+年内天数）加8个随机字符
                    string candidate = string.Format("{0}{1:d3}", this.Package.ShipDateTime.Date.Year % 100, this.Package.ShipDateTime.Date.DayOfYear) + Ex.IdentifierGenerator.ER(8);
                    string str2 = new CheckDigitCalculator().GetCheckDigit(candidate);
                    //返回(前缀+生成的字符串+校验位)
                    return ((prefix ?? string.Empty) + candidate + str2);
                }

            case TrackingNumberFormOption.AlphaDigitNumeric:
                {
                    //8个随机数
                    string str3 = Ex.IdentifierGenerator.ER(8);
                    string str4 = new CheckDigitCalculator().GetCheckDigit(str3);
                    //返回(前缀+生成的字符串+校验位)
                    return ((prefix ?? string.Empty) + str3 + str4);
                }
            // Unlike the two forms above, this form and the fallback below add no check digit.
            case TrackingNumberFormOption.AlphaNumeric: return ((prefix ?? string.Empty) + Ex.IdentifierGenerator.ER(8));
        }
        // Any form not matched by the switch ends up here.
        return ((prefix ?? string.Empty) + Ex.IdentifierGenerator.ES(6));
    }

    protected string ReserveTrackingNumber(string candidate1, string candidate2, string candidate3)
    {
        using (Bx.DatabaseClient dataEngine = new Bx.DatabaseClient(DataSources.WeltaZo))
        {
            WeltaZo.Data.StatementParameters dataParameters = new WeltaZo.Data.StatementParameters();
            dataParameters.Add("carrierAbbreviation", this.VendorProperties.CarrierAbbreviation);//承运人
            dataParameters.Add("shipDate", this.Package.ShipDateTime.Date);//发货日期
            dataParameters.Add("candidate1", candidate1);
            dataParameters.Add("candidate2", candidate2);
            dataParameters.Add("candidate3", candidate3);
            // The reservation is scoped to carrier and ship date. ToString turns a DBNull result
            // into an empty string, which AllocateTrackingNumber treats as a failed batch.
            return dataEngine.ExecuteScalarProcedure("pelreto_Allocate_Gen_Next", dataParameters).ToString();
        }
    }
}
