/*
 * Calls the HR endpoints for the signed-in user's leave balances, paged leave requests, leave
 * submission, payslips, corporate subscription status and probation status. Every URL is built
 * from UrlBase with Module "hr" under /user/. Results are read through the base GetAsync as the
 * requested type, including a plain string and a bool. Leave submission is the only call that
 * writes: it sends multipart form data rather than JSON and returns no result.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.HR.LeaveManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.HR;
using BelteZo.Api.Dtos;

namespace BelteZo.Api.Api.HR
{
    public class HRApi : ApiBase, IHRApi
    {
        protected internal override string Module => "hr";

        public HRApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public Task<IReadOnlyList<LeaveBalanceDto>> GetLeavesBalanceAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/leaves/balances";
            return GetAsync<IReadOnlyList<LeaveBalanceDto>>(url, cancellationToken, true);
        }

        public Task<IReadOnlyList<LeaveDto>> GetLeaveRequestsAsync(int pageSize, int pageNumber, CancellationToken cancellationToken)
        {
            // Paging goes in the query string and the values are not checked, so zero or negative
            // sizes reach the server as given. For example, pageSize 20 and pageNumber 1 become
            // the strings "20" and "1".
            var url = UrlHelpers.AddQueryParameters($"{UrlBase}/user/leaves", ("pageSize", pageSize.ToString()), ("pageNumber", pageNumber.ToString()));
            return GetAsync<IReadOnlyList<LeaveDto>>(url, cancellationToken, true);
        }

        public Task PostLeaveRequestAsync(LeaveRequestDto request, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/leaves";
            var multipartContent = new MultipartFormDataContent();
            // Form field names come from nameof on the DTO properties, so renaming TypeId,
            // StartDate, EndDate or Note also renames the field the server receives.
            var stringPairs = new[]
            {
                new KeyValuePair<string, string>(nameof(LeaveRequestDto.TypeId), request.TypeId.ToString()),
                new KeyValuePair<string, string>(nameof(LeaveRequestDto.StartDate), request.StartDate),
                new KeyValuePair<string, string>(nameof(LeaveRequestDto.EndDate), request.EndDate),
                new KeyValuePair<string, string>(nameof(LeaveRequestDto.Note), request.Note)
            };

            foreach (var pair in stringPairs)
            {
                // A null StartDate, EndDate or Note is sent as an empty field.
                multipartContent.Add(new StringContent(pair.Value ?? string.Empty), pair.Key);
            }

            // The file part is added only when attachment bytes are present. It is named
            // Attachment and carries AttachmentName as its file name.
            if (request.Attachment is not null)
            {
                var fileContent = new StreamContent(new MemoryStream(request.Attachment));
                multipartContent.Add(fileContent, nameof(request.Attachment), request.AttachmentName);
                fileContent.Headers.ContentDisposition.FileNameStar = "";
            }

            return PostFormAsync(url, multipartContent, cancellationToken, true);
        }

        public Task<IReadOnlyList<PayslipDto>> GetPayslipsAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/payslips/all";
            return GetAsync<IReadOnlyList<PayslipDto>>(url, cancellationToken, true);
        }

        public Task<string> GetPayslipUrlAsync(int salaryMonth, int salaryYear, CancellationToken cancellationToken)
        {
            // Month comes before year in the path, and both are written as plain integers, so
            // month 3 appears as 3, not 03.
            var url = $"{UrlBase}/user/payslips/{salaryMonth}/{salaryYear}/attachment";
            return GetAsync<string>(url, cancellationToken, true);
        }

        public Task<bool> GetIsCorporateSubscribedAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/corporate/subscription/status";
            return GetAsync<bool>(url, cancellationToken, true);
        }

        public Task<ProbationStatusDto> GetProbationStatus(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/probation-status";
            return GetAsync<ProbationStatusDto>(url, cancellationToken, true);
        }
    }
}
