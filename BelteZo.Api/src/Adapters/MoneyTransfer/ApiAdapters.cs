/*
 * Converts between API data-transfer objects and app models for money transfer, in-app rating, the
 * ILOE subscription flows, HR payslips and leave, EWA and face matching. Each class subclasses
 * AdapterBase and overrides Adapt to copy properties one by one into a new object. Nested objects
 * go to another adapter that is created inline for that single call. No adapter keeps fields, so
 * they share no state and can be called in any order. The Adapt signature sets the direction:
 * responses run from DTO to model, and request adapters run from model to DTO.
 */
using System.Collections.Generic;
using System.Globalization;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.EID;
using BelteZo.Api.Dtos.EWA;
using BelteZo.Api.Dtos.HR.LeaveManagement;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Api.Dtos.ILOE.ILOEOld;
using BelteZo.Api.Dtos.InAppRating;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Api.Dtos.MoneyTransfer.SmartDefaults;
using BelteZo.Models;
using BelteZo.Models.EWA;
using BelteZo.Models.HR.LeaveManagement;
using BelteZo.Models.ILOE;
using BelteZo.Models.ILOE.ILOEOld;
using BelteZo.Models.InAppRating;
using BelteZo.Models.MoneyTransfer;
using HR = BelteZo.Api.Dtos.HR;
using MC = BelteZo.Models.HR;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    /// <summary>
    /// Inbound mapping for the smart-default response. In this namespace it is the only adapter
    /// that hands part of its input to another adapter; the others copy flat values.
    /// </summary>
    public class MoneyTransferSmartDefaultResponseAdapter : AdapterBase<MoneyTransferSmartDefaultResponseDto, MoneyTransferSmartDefaultResponse>
    {
        /// <summary>
        /// Every adapter in this file returns null for null input rather than throwing. Callers
        /// must therefore check results, and nested values can be null at any depth.
        /// </summary>
        public override MoneyTransferSmartDefaultResponse Adapt(MoneyTransferSmartDefaultResponseDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            // The amount goes through TransactionAmountAdapter, so a null amount gives a null
            // Amount while Type is still copied.
            return new MoneyTransferSmartDefaultResponse
            {
                Amount = new TransactionAmountAdapter().Adapt(dto.Amount),
                Type = dto.Type
            };
        }
    }
    /// <summary>
    /// Copies the image URL, description and title unchanged. Nothing is checked, so empty or
    /// missing values reach the model as they are.
    /// </summary>
    public class SpinTheWheelFakeDoorAdapter : AdapterBase<SpinTheWheelFakeDoorDto, SpinTheWheelFakeDoor>
    {
        public override SpinTheWheelFakeDoor Adapt(SpinTheWheelFakeDoorDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            return new SpinTheWheelFakeDoor
            {
                ImageUrl = dto.ImageUrl,
                Description = dto.Description,
                Title = dto.Title,
            };
        }
    }
    /// <summary>
    /// The type arguments list model then DTO, but Adapt runs from the app model to the DTO, so
    /// this builds outgoing request data. Several request adapters below share this layout.
    /// </summary>
    public class ValidateBeneficiaryErrorAdapter : AdapterBase<ErrorInformation, ErrorInformationDto>
    {
        public override ErrorInformationDto Adapt(ErrorInformation model)
        {
            if (model == null)
            {
                return null;
            }
            return new ErrorInformationDto
            {
                Message = model.Message,
                AdditionalDetails = model.AdditionalDetails,
            };
        }
    }
    /// <summary>
    /// Outbound copy of a code and value pair. Neither part is trimmed or checked, so the DTO
    /// carries exactly what the model held.
    /// </summary>
    public class ValidateBeneficiarySubmittedFieldsAdapter : AdapterBase<SubmittedField, SubmittedFieldDto>
    {
        public override SubmittedFieldDto Adapt(SubmittedField model)
        {
            if (model == null)
            {
                return null;
            }
            return new SubmittedFieldDto
            {
                FieldCode = model.FieldCode,
                FieldValue = model.FieldValue,
            };
        }
    }
    /// <summary>
    /// Inbound copy of four fields. RaffleDate is assigned directly, so no parsing, formatting or
    /// time-zone change happens here.
    /// </summary>
    public class WinGoldFakeDoorAdapter : AdapterBase<WinGoldFakeDoorDto, WinGoldFakeDoor>
    {
        public override WinGoldFakeDoor Adapt(WinGoldFakeDoorDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            return new WinGoldFakeDoor
            {
                LastWinnerName = dto.LastWinnerName,
                LastWinnerTicketNumber = dto.LastWinnerTicketNumber,
                RaffleDate = dto.RaffleDate,
                TicketNumber = dto.TicketNumber
            };
        }
    }   
}
namespace BelteZo.Api.Adapters.MoneyTransfer.Beneficiaries
{
	/// <summary>
	/// Outbound request holding six values copied one to one. Nothing requires the names, account
	/// number or transfer method to be set before the DTO is built.
	/// </summary>
	public class MoneyTransferCheckBeneficiaryDetailsRequestAdapter : AdapterBase<MoneyTransferCheckBeneficiaryDetailsRequest, MoneyTransferCheckBeneficiaryDetailsRequestDto>
	{
		public override MoneyTransferCheckBeneficiaryDetailsRequestDto Adapt(MoneyTransferCheckBeneficiaryDetailsRequest model)
		{
			if (model == null)
			{
				return null;
			}
			return new MoneyTransferCheckBeneficiaryDetailsRequestDto
			{
				UserId = model.UserId,
				CountryCode2 = model.CountryCode2,
				FirstName = model.FirstName,
				LastName = model.LastName,
				AccountNumber = model.AccountNumber,
				TransferMethod = model.TransferMethod
			};
		}
	}
}
namespace BelteZo.Api.Adapters.InAppRating
{
	/// <summary>
	/// The type arguments put the DTO first, as the inbound adapters do. Adapt still takes the
	/// model and returns the DTO, so this builds an outgoing request.
	/// </summary>
	public class RatingRequestAdapter : AdapterBase<RatingRequestDto, RatingRequest>
	{
		public override RatingRequestDto Adapt(RatingRequest model)
		{
			if (model == null)
			{
				return null;
			}
			// Value is the one field converted rather than copied: it is cast to int, so the DTO
			// carries a plain integer in place of the model's own type for Value.
			return new RatingRequestDto
			{
				Comments = model.Comments,
				FeatureName = model.FeatureName,
				ShowedStoreRating = model.ShowedStoreRating,
				Value = (int)model.Value
			};
		}
	}
	/// <summary>
	/// Inbound copy of the two flags that say whether the in-app prompt and the store prompt may be
	/// shown.
	/// </summary>
	public class ShowRatingResponseAdapter : AdapterBase<ShowRatingResponseDto, ShowRatingResponse>
	{
		public override ShowRatingResponse Adapt(ShowRatingResponseDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new ShowRatingResponse
			{
				CanShowInApp = dto.CanShowInApp,
				CanShowStore = dto.CanShowStore
			};
		}
	}
}
namespace BelteZo.Api.Adapters.ILOE
{
	/// <summary>
	/// Outbound request that uses the same DTO-first type arguments as the rating request. It sends
	/// only the subscription id and the auto-payment flag.
	/// </summary>
	public class ILOEAutoPaymentRequestAdapter : AdapterBase<ILOEAutoPaymentRequestDto, ILOEAutoPaymentRequest>
	{
		public override ILOEAutoPaymentRequestDto Adapt(ILOEAutoPaymentRequest model)
		{
			if (model == null)
			{
				return null;
			}
			return new ILOEAutoPaymentRequestDto
			{
				SubscriptionId = model.SubscriptionId,
				IsAutoPaymentEnabled = model.IsAutoPaymentEnabled
			};
		}
	}
	/// <summary>
	/// Shared by the breakdown, installment and renewal-info adapters for every amount and currency
	/// pair. The two values are copied separately, and nothing requires a currency to come with an
	/// amount.
	/// </summary>
	public class ILOEInstallmentAmountAdapter : AdapterBase<ILOEInstallmentAmountDto, ILOEInstallmentAmount>
	{
		public override ILOEInstallmentAmount Adapt(ILOEInstallmentAmountDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new ILOEInstallmentAmount
			{
				Amount = dto.Amount,
				Currency = dto.Currency
			};
		}
	}
	/// <summary>
	/// Inbound mapping that builds the whole installment view. Installments and RemainingAmount are
	/// delegated, and the counts and overall status are copied flat.
	/// </summary>
	public class ILOEInstallmentsBreakdownAdapter : AdapterBase<ILOEInstallmentsBreakdownDto, ILOEInstallmentsBreakdown>
	{
		public override ILOEInstallmentsBreakdown Adapt(ILOEInstallmentsBreakdownDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			// RemainingAmount and each installment go through their own adapters, so a null amount
			// or a null PayNow stays null. The paid and total counts are copied as given, and
			// nothing checks them against the installment list.
			return new ILOEInstallmentsBreakdown
			{
				Installments = new ILOEPolicyInstallmentAdapter().Adapt(dto.Installments),
				PaidInstallmentsCount = dto.PaidInstallmentsCount,
				OverallStatus = dto.OverallStatus,
				RemainingAmount = new ILOEInstallmentAmountAdapter().Adapt(dto.RemainingAmount),
				TotalInstallmentsCount = dto.TotalInstallmentsCount,
			};
		}
	}
	/// <summary>
	/// Copies twelve fields, with amount, VAT, fee and total each keeping its own currency field.
	/// TotalAmount is copied from the DTO rather than summed from Amount, AmountVAT and Fee, so the
	/// model shows whatever total the DTO holds.
	/// </summary>
	public class ILOEPaymentOptionsAdapter : AdapterBase<ILOEPaymentOptionDto, ILOEPaymentOption>
	{
		public override ILOEPaymentOption Adapt(ILOEPaymentOptionDto option)
		{
			if (option == null)
			{
				return null;
			}
			return new ILOEPaymentOption
			{
				Id = option.Id,
				Amount = option.Amount,
				AmountCurrency = option.AmountCurrency,
				AmountVAT = option.AmountVAT,
				AmountVATCurrency = option.AmountVATCurrency,
				Description = option.Description,
				Fee = option.Fee,
				FeeCurrency = option.FeeCurrency,
				Name = option.Name,
				TotalAmount = option.TotalAmount,
				TotalAmountCurrency = option.TotalAmountCurrency,
				PaymentMode = option.PaymentMode
			};
		}
	}
	/// <summary>
	/// Outbound request that carries the chosen option's id and the balance flag. Nothing checks
	/// here that the id matches an option returned by ILOEPaymentOptionsAdapter.
	/// </summary>
	public class ILOEPaymentRequestAdapter : AdapterBase<ILOEPaymentRequestDto, ILOEPaymentRequest>
	{
		public override ILOEPaymentRequestDto Adapt(ILOEPaymentRequest model)
		{
			if (model == null)
			{
				return null;
			}
			return new ILOEPaymentRequestDto
			{
				PaymentOptionId = model.PaymentOptionId,
				IsBalanceAvailable = model.IsBalanceAvailable
			};
		}
	}
	/// <summary>
	/// Inbound copy of the enable flag and text. ILOEPolicyInstallmentAdapter calls it once for
	/// each installment.
	/// </summary>
	public class ILOEPayNowAdapter : AdapterBase<ILOEPayNowDto, ILOEPayNow>
	{
		public override ILOEPayNow Adapt(ILOEPayNowDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new ILOEPayNow
			{
				IsEnabled = dto.IsEnabled,
				Text = dto.Text
			};
		}

	}
	/// <summary>
	/// Outbound request with the installment number and due date copied as they are. Unlike the
	/// leave request, the date is not turned into text here.
	/// </summary>
	public class ILOEPayNowRequestAdapter : AdapterBase<ILOEPayNowRequestDto, ILOEPayNowRequest>
	{
		public override ILOEPayNowRequestDto Adapt(ILOEPayNowRequest model)
		{
			if (model == null)
			{
				return null;
			}
			return new ILOEPayNowRequestDto
			{
				InstallmentNumber = model.InstallmentNumber,
				DueDate = model.DueDate
			};
		}
	}
	/// <summary>
	/// PaymentOption is assigned directly and does not go through ILOEPaymentOptionsAdapter. The
	/// DTO and model values must therefore be assignable to each other as they stand.
	/// </summary>
	public class ILOEPolicyDetailsAdapter : AdapterBase<ILOEPolicyDetailsDto, ILOEPolicyDetails>
	{
		public override ILOEPolicyDetails Adapt(ILOEPolicyDetailsDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new ILOEPolicyDetails
			{
				SubscriptionId = dto.SubscriptionId,
				Name = dto.Name,
				ExpiryDate = dto.ExpiryDate,
				IsAutoPaymentEnabled = dto.IsAutoPaymentEnabled,
				MobileNumber = dto.MobileNumber,
				PaymentOption = dto.PaymentOption,
				PolicyNumber = dto.PolicyNumber
			};
		}
	}
	/// <summary>
	/// Maps one installment. The breakdown adapter uses it for its Installments value.
	/// </summary>
	public class ILOEPolicyInstallmentAdapter : AdapterBase<ILOEPolicyInstallmentDto, ILOEPolicyInstallment>
	{
		public override ILOEPolicyInstallment Adapt(ILOEPolicyInstallmentDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			// Amount and PayNow are adapted separately. Either can be null independently of the
			// installment itself.
			return new ILOEPolicyInstallment
			{
				InstallmentId = dto.InstallmentId,
				Amount = new ILOEInstallmentAmountAdapter().Adapt(dto.Amount),
				DueDate = dto.DueDate,
				Status = dto.Status,
				PayNow = new ILOEPayNowAdapter().Adapt(dto.PayNow),
				InstallmentNumber = dto.InstallmentNumber
			};
		}

	}
	/// <summary>
	/// Copies title, description and priority, and delegates PolicyRenewalInfo. A null renewal
	/// section leaves PolicyRenewalInfo null while the rest is still filled.
	/// </summary>
	public class ILOEPolicyStatusAdapter : AdapterBase<ILOEPolicyStatusDto, ILOEPolicyStatus>
	{
		public override ILOEPolicyStatus Adapt(ILOEPolicyStatusDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new ILOEPolicyStatus
			{
				PolicyDescription = dto.PolicyDescription,
				PolicyRenewalInfo = new ILOERenewalInfoAdapter().Adapt(dto.PolicyRenewalInfo),
				PolicyTitle = dto.PolicyTitle,
				Priority = dto.Priority,
			};
		}
	}
	/// <summary>
	/// The three CTA fields are copied flat. TotalAmount reuses the installment amount adapter, so
	/// it has the same amount and currency shape as an installment.
	/// </summary>
	public class ILOERenewalInfoAdapter : AdapterBase<ILOERenewalInfoDto, ILOERenewalInfo>
	{
		public override ILOERenewalInfo Adapt(ILOERenewalInfoDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new ILOERenewalInfo
			{
				CTAAction = dto.CTAAction,
				CTACopy = dto.CTACopy,
				EnableCTA = dto.EnableCTA,
				TotalAmount = new ILOEInstallmentAmountAdapter().Adapt(dto.TotalAmount)
			};
		}
	}
	public class ILOESubscriptionDetailsV2Adapter : AdapterBase<ILOESubscriptionDetailsV2Dto, ILOESubscriptionDetailsV2>
	{
		public override ILOESubscriptionDetailsV2 Adapt(ILOESubscriptionDetailsV2Dto dto)
		{
			if (dto == null)
			{
				return null;
			}
			// The DTO's SubscriptionDetails lands in the model's PolicyDetails. Each nested
			// adapter returns null for a null input, so a missing section leaves that model
			// property null instead of throwing.
			return new ILOESubscriptionDetailsV2
			{
				SubscriptionStatus = dto.SubscriptionStatus,
				PolicyDetails = new ILOEPolicyDetailsAdapter().Adapt(dto.SubscriptionDetails),
				VideosList = new ILOEVideoAdapter().Adapt(dto.VideosList),
				IsSubscribedByCorporate = dto.IsSubscribedByCorporate,
				RetryReason = dto.RetryReason,
				PolicyStatus = new ILOEPolicyStatusAdapter().Adapt(dto.PolicyStatus),
				Tag = new ILOETagAdapter().Adapt(dto.Tag)
			};
		}
	}
	/// <summary>
	/// This maps the older subscription shape. It uses the older policy details adapter, which also
	/// carries IsFullyPaid, and it sets no PolicyStatus or Tag, so those are left at their
	/// defaults.
	/// </summary>
	public class ILOESubscriptionResponseAdapter : AdapterBase<ILOEOldSubscriptionDto, ILOEOldSubscription>
	{
		public override ILOEOldSubscription Adapt(ILOEOldSubscriptionDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			// ILOEOld here resolves to the nested BelteZo.Api.Adapters.ILOE.ILOEOld namespace,
			// which selects the older policy details adapter defined below.
			return new ILOEOldSubscription
			{
				SubscriptionStatus = dto.SubscriptionStatus,
				PolicyDetails = new ILOEOld.ILOEOldPolicyDetailsAdapter().Adapt(dto.SubscriptionDetails),
				VideosList = new ILOEVideoAdapter().Adapt(dto.VideosList),
				IsSubscribedByCorporate = dto.IsSubscribedByCorporate,
				RetryReason = dto.RetryReason
			};
		}
	}
	/// <summary>
	/// Inbound copy of the tag title and priority. ILOESubscriptionDetailsV2Adapter calls it for
	/// its Tag.
	/// </summary>
	public class ILOETagAdapter : AdapterBase<ILOETagDto, ILOETag>
	{
		public override ILOETag Adapt(ILOETagDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new ILOETag
			{
				TagPriority = dto.TagPriority,
				TagTitle = dto.TagTitle
			};
		}
	}
	/// <summary>
	/// Maps one video entry with its URL, default flag and language code. The EWA eligibility
	/// adapter also uses it through the ILOE namespace.
	/// </summary>
	public class ILOEVideoAdapter : AdapterBase<ILOEVideoDto, VideoDetails>
	{
		public override VideoDetails Adapt(ILOEVideoDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new VideoDetails
			{
				Url = dto.Url,
				IsDefault = dto.IsDefault,
				LanguageCode = dto.LanguageCode
			};
		}
	}
	/// <summary>
	/// Inbound copy of a payment result's title, description and status. No status value is read or
	/// acted on here.
	/// </summary>
	public class PaymentResponseAdapter : AdapterBase<PaymentResponseDto, PaymentResponse>
	{
		public override PaymentResponse Adapt(PaymentResponseDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new PaymentResponse
			{
				Description = dto.Description,
				Status = dto.Status,
				Title = dto.Title
			};
		}
	}
}
namespace BelteZo.Api.Adapters.ILOE.ILOEOld
{
	/// <summary>
	/// Outbound request with the same two fields as ILOEAutoPaymentRequestAdapter, built from the
	/// older model types.
	/// </summary>
	public class ILOEOldAutoPaymentRequestAdapter : AdapterBase<ILOEOldAutoPaymentRequestDto, ILOEOldAutoPaymentRequest>
	{
		public override ILOEOldAutoPaymentRequestDto Adapt(ILOEOldAutoPaymentRequest model)
		{
			if (model == null)
			{
				return null;
			}
			return new ILOEOldAutoPaymentRequestDto
			{
				SubscriptionId = model.SubscriptionId,
				IsAutoPaymentEnabled = model.IsAutoPaymentEnabled
			};
		}
	}
	/// <summary>
	/// Matches ILOEPolicyDetailsAdapter field for field and adds IsFullyPaid, which the newer
	/// details model does not receive.
	/// </summary>
	public class ILOEOldPolicyDetailsAdapter : AdapterBase<ILOEOldPolicyDetailsDto, ILOEOldPolicyDetails>
	{
		public override ILOEOldPolicyDetails Adapt(ILOEOldPolicyDetailsDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new ILOEOldPolicyDetails
			{
				SubscriptionId = dto.SubscriptionId,
				Name = dto.Name,
				ExpiryDate = dto.ExpiryDate,
				IsAutoPaymentEnabled = dto.IsAutoPaymentEnabled,
				MobileNumber = dto.MobileNumber,
				PaymentOption = dto.PaymentOption,
				PolicyNumber = dto.PolicyNumber,
				IsFullyPaid = dto.IsFullyPaid
			};
		}
	}
}
namespace BelteZo.Api.Adapters.HR
{
    /// <summary>
    /// The MC alias picks the HR model Payslip. Only the salary month and year are copied into it.
    /// </summary>
    public class PayslipsAdapter : AdapterBase<PayslipDto, MC.Payslip>
    {
        public override MC.Payslip Adapt(PayslipDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new MC.Payslip
            {
                SalaryMonth = dto.SalaryMonth,
                SalaryYear = dto.SalaryYear
            };
        }
    }
}
namespace BelteZo.Api.Adapters.HR.LeaveManagement
{
    /// <summary>
    /// Inbound copy of the type name, start and end dates, duration and status. Duration is copied
    /// from the DTO rather than worked out from the two dates.
    /// </summary>
    public class LeaveAdapter : AdapterBase<LeaveDto, Leave>
    {
        public override Leave Adapt(LeaveDto dto)
        {
            if (dto == null) 
            {
                return null;
            }
            return new Leave 
            { 
                TypeName = dto.TypeName, 
                StartDate = dto.StartDate,
                EndDate = dto.EndDate,
                Duration = dto.Duration, 
                Status = dto.Status, 
            };
        }
    }
    public class LeaveBalanceAdapter : AdapterBase<LeaveBalanceDto, LeaveBalance>
    {
        public override LeaveBalance Adapt(LeaveBalanceDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // LeaveType is adapted through the internal LeaveTypeAdapter, so a null leave type
            // yields a balance with a null LeaveType.
            return new LeaveBalance
            {
                LeaveType = new LeaveTypeAdapter().Adapt(dto.LeaveType),
                Balance = dto.Balance
            };
        }
    }
    public class LeaveRequestAdapter : AdapterBase<LeaveRequest, LeaveRequestDto>
    {
        /// <summary>
        /// The "O" format is the round-trip pattern: ISO 8601 text with seven fractional-second
        /// digits and the time-zone part the value carries. InvariantCulture keeps that text the
        /// same whatever culture the server uses.
        /// </summary>
        public override LeaveRequestDto Adapt(LeaveRequest model)
        {
            if (model == null)  
            { 
                return null;
            }
            // This is the one outbound adapter that turns values into text. The dates leave as
            // strings while TypeId, Note and the attachment fields are copied unchanged.
            return new LeaveRequestDto
            {
                TypeId = model.TypeId,
                StartDate = model.StartDate.ToString("O", CultureInfo.InvariantCulture),
                EndDate = model.EndDate.ToString("O", CultureInfo.InvariantCulture),
                Note = model.Note,
                Attachment = model.Attachment,
                AttachmentName= model.AttachmentName,
            };
        }
    }

    /// <summary>
    /// This adapter has no public modifier, so it is internal and reachable only within this
    /// assembly, through the leave balance mapping.
    /// </summary>
    class LeaveTypeAdapter : AdapterBase<LeaveTypeDto, LeaveType>
    {
        /// <summary>
        /// Copies only Id and Name. LeaveBalanceAdapter calls it for each balance's LeaveType.
        /// </summary>
        public override LeaveType Adapt(LeaveTypeDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new LeaveType
            {
                Id = dto.Id,
                Name = dto.Name
            };
        }
    }
    /// <summary>
    /// Inbound copy of the two probation flags. They are passed through unchanged and are not
    /// combined.
    /// </summary>
    public class ProbationStatusAdapter : AdapterBase<ProbationStatusDto, ProbationStatus>
    {
        public override ProbationStatus Adapt(ProbationStatusDto dto)
        {
            if (dto == null) 
            {
                return null;
            }
            return new ProbationStatus
            {
                IsInProbation = dto.IsInProbation,
                DepartmentNotExists = dto.DepartmentNotExists
            };
        }
    }
}
namespace BelteZo.Api.Adapters.EWA
{
	/// <summary>
	/// Here the type arguments are given as model first and DTO second, the reverse of the inbound
	/// adapters elsewhere. The Adapt signature, not the order of the type arguments, shows the
	/// direction: DTO in, model out. The other EWA response adapters below follow the same order.
	/// </summary>
	public class EWACriteriaAdapter : AdapterBase<EWACriteria, EWACriteriaDto>
	{
		/// <summary>
		/// Criteria is copied into a new list, so later changes to the DTO's collection do not
		/// reach the model. The null check matters because the List constructor throws on a null
		/// source, and here a null Criteria simply stays null.
		/// </summary>
		public override EWACriteria Adapt(EWACriteriaDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new EWACriteria
			{
				ResponseCode = dto.ResponseCode,
				ResponseDescription = dto.ResponseDescription,
				Criteria = dto.Criteria == null ? null : new List<string>(dto.Criteria),
			};
		}
	}
	/// <summary>
	/// Outbound request. Here the type arguments put the model first, and the direction agrees: the
	/// model goes in and the DTO comes out.
	/// </summary>
	public class EWAEligibilityRequestAdapter : AdapterBase<EWAEligibilityRequest, EWAEligibilityRequestDto>
	{
		public override EWAEligibilityRequestDto Adapt(EWAEligibilityRequest model)
		{
			if (model == null)
			{
				return null;
			}
			return new EWAEligibilityRequestDto
			{
				CorporateId = model.CorporateId,
				CitizenId = model.CitizenId
			};
		}
	}
	public class EWAEligibilityResponseAdapter : AdapterBase<EWAEligibilityResponse, EWAEligibilityResponseDto>
	{
		/// <summary>
		/// Several properties are renamed on the way: FirstTimeUser becomes IsFirstTimeUser,
		/// MinimumEligibleAmount becomes MinLoanAmount and MaximumEligibleAmount becomes
		/// MaxLoanAmount. Video reuses the ILOE video adapter, so a null video leaves Video null.
		/// </summary>
		public override EWAEligibilityResponse Adapt(EWAEligibilityResponseDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new EWAEligibilityResponse
			{
				ResponseCode = dto.ResponseCode,
				ResponseDescription = dto.ResponseDescription,
				IsFirstTimeUser = dto.FirstTimeUser,
				IsUserEligible = dto.IsUserEligible,
				MinLoanAmount = dto.MinimumEligibleAmount,
				MaxLoanAmount = dto.MaximumEligibleAmount,
				LimitReachedAmount = dto.LimitReachedAmount,
				Video = new ILOE.ILOEVideoAdapter().Adapt(dto.Video),
				EarnedSalaryDays = dto.EarnedSalaryDays
			};
		}
	}
	/// <summary>
	/// Copies the fee with the response code and description. The fee is passed through as given
	/// and is not computed here.
	/// </summary>
	public class EWAFeeAdapter : AdapterBase<EWAFee, EWAFeeDto>
	{
		public override EWAFee Adapt(EWAFeeDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new EWAFee
			{
				ResponseCode = dto.ResponseCode,
				ResponseDescription = dto.ResponseDescription,
				Fee = dto.Fee,
			};
		}
	}
	/// <summary>
	/// Copies only the response code and description, the pair that every other EWA response
	/// adapter here also copies.
	/// </summary>
	public class EWAResponseBaseAdapter : AdapterBase<EWAResponseBase, EWAResponseBaseDto>
	{
		public override EWAResponseBase Adapt(EWAResponseBaseDto dto)
		{
			if (dto == null)
			{
				return null;
			}
			return new EWAResponseBase
			{
				ResponseCode = dto.ResponseCode,
				ResponseDescription = dto.ResponseDescription
			};
		}
	}
}
namespace BelteZo.Api.Adapters.EmiratesId
{
    /// <summary>
    /// Inbound copy of six face-match fields. MatchPercentage and IsIdealMatchPercentage are both
    /// taken from the DTO; no threshold is applied here to derive one from the other.
    /// </summary>
    public class FaceMatchResponseAdapter : AdapterBase<FaceMatchResponseDto, FaceMatchResponse>
    {
        public override FaceMatchResponse Adapt(FaceMatchResponseDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            return new FaceMatchResponse
            {
                IsIdealMatchPercentage = dto.IsIdealMatchPercentage,
                MatchPercentage = dto.MatchPercentage,
                Message = dto.Message,
                Verified = dto.Verified,
                ServiceReference = dto.ServiceReference,
                ServiceReferenceId = dto.ServiceReferenceId
            };
        }
    }
}
