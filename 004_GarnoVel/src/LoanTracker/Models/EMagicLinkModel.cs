/*
 * Describes a loan offer and the messages sent for it. ELoanOfferModel holds the offer's identity,
 * its status and type (each as an enum id beside a text name), its start and end times, its
 * targeting and conversion ids, failure counters, the loan terms and the branch's contact details.
 * Each OfferMessageResponse in Messages points back to its offer through OfferId and carries its
 * own delivery method, message type, format and short link.
 */
using System;
using System.Collections.Generic;

namespace GarnoVel.LoanTracker.Models
{
    public class ELoanOfferModel
    {
        public long Id { get; set; }
        public string OfferCode { get; set; }
        public string CampaignId { get; set; }
        public string TargetedBranchId { get; set; }
        public int TargetedAccountId { get; set; }
        /// <summary>
        /// OfferStatusId and OfferStatus are separate fields, so nothing here keeps the enum and
        /// the text in step; the same holds for OfferTypeId and OfferType.
        /// </summary>
        public OfferStatus OfferStatusId { get; set; }
        public string OfferStatus { get; set; }
        public OfferType OfferTypeId { get; set; }
        public string OfferType { get; set; }
        public long? MobileRegistrationId { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public List<OfferMessageResponse> Messages { get; set; }
        public long? ShortUrlId { get; set; }
        public string ShortUrl { get; set; }
        public Guid? ESignEnvelopeId { get; set; }
        /// <summary>
        /// The converted branch and account ids are nullable while the targeted pair is not, so the
        /// converted ids can stay unset.
        /// </summary>
        public int? ConvertedBranchId { get; set; }
        public int? ConvertedAccountId { get; set; }
        public int ClaimFailures { get; set; }
        public int DisbursementFailures { get; set; }
        public string BorrowerName { get; set; }
        public string Corporation { get; set; }
        public string State { get; set; }
        /// <summary>
        /// Each loan figure from here to AgreedUponRate is nullable, so any one can be absent while
        /// the others are present.
        /// </summary>
        public int? NumberOfPayments { get; set; }
        public decimal? PaymentAmount { get; set; }
        public decimal? AmountFinanced { get; set; }
        public decimal? AmountFunded { get; set; }
        public DateTime? FundedDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal? AnnualPercentageRate { get; set; }
        public decimal? TotalOfPayments { get; set; }
        public decimal? FinanceCharge { get; set; }
        public decimal? AcquisitionCharge { get; set; }
        public decimal? InstallmentAmountHandlingCharge { get; set; }
        public decimal? InterestCharge { get; set; }
        public decimal? DocFee { get; set; }
        public decimal? NoteAmount { get; set; }
        public decimal? PrepaidFinanceCharge { get; set; }
        public decimal? AgreedUponRate { get; set; }
        public string Country { get; set; }
        public string BranchPhoneNumber { get; set; }
        public string BranchName { get; set; }
        public string BranchAddress { get; set; }
        public string BranchAddress1 { get; set; }
        public string BranchAddress2 { get; set; }
        public string BranchCity { get; set; }
        public string BranchState { get; set; }
        public string BranchZipcode { get; set; }
        public bool IsAlreBexTextDisable { get; set; }
    }

    public class OfferMessageResponse
    {
        public long Id { get; set; }
        public long OfferId { get; set; }
        public DeliveryMethod DeliveryMethodId { get; set; }
        public MessageType MessageTypeId { get; set; }
        public string Format { get; set; }
        /// <summary>
        /// Unlike the offer's own ShortUrlId, this one is not nullable, so a missing value reads as
        /// 0.
        /// </summary>
        public long ShortUrlId { get; set; }
        public string ShortUrl { get; set; }
        public string MessageSourceId { get; set; }
        public string FormattedMessage { get; set; }
    }
}
