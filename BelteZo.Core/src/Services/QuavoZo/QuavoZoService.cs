/*
 * Wraps the QuavoZo API and maps each DTO to a model, keeping local cache tables for three reads:
 * value-prop details, life insurance relationships and supported countries. Only the details cache
 * is gated by QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled. A successful fetch sets that flag,
 * and Subscribe and Unsubscribe clear it, so the next GetQuavoZoDetails goes back to the API and
 * rewrites the table. The relationship and country caches have no flag, so here a filled table is
 * served for as long as it holds rows. A fresh details fetch also sends the subscription state to
 * the user profile through the event tracking manager.
 */
using BelteZo.Api.Adapters.QuavoZo;
using BelteZo.Api.Api.QuavoZo;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Base.Services.Helpers;
using static BelteZo.Base.Services.Helpers.Globals;
using BelteZo.Models.QuavoZo;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.Cache;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.QuavoZo
{
    public class QuavoZoService : IQuavoZoService
    {
        private readonly IQuavoZoApi _quavoZoApi;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly ICacheService _cacheService;
        private readonly IEventTrackingManager _eventTrackingManager;
        public QuavoZoService(IQuavoZoApi quavoZoApi, IJsonSerializer jsonSerializer, ICacheService cacheService, IEventTrackingManager eventTrackingManager)
        {
            _quavoZoApi = quavoZoApi;
            _jsonSerializer = jsonSerializer;
            _cacheService = cacheService;
            _eventTrackingManager = eventTrackingManager;
            
        }

        public async Task<ValuePropsQuavoZo> GetQuavoZoDetails(CancellationToken cancellationToken)
        {
            // The cache table is read on every call, even when the flag is off and the result will
            // be ignored.
            var quavoZoDetailsCache = await _cacheService.GetAllAsync<QuavoZoValuePropsCache>().ConfigureAwait(false);
            if (QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled && quavoZoDetailsCache != null && quavoZoDetailsCache.Any())
            {
                // Only the first adapted row is returned. The delete-then-insert below keeps the
                // table to that one row.
                return new QuavoZoValuePropsCacheAdapter(_jsonSerializer).Adapt(quavoZoDetailsCache).First();
            }
            var quavoZoResponseDto = await _quavoZoApi.GetQuavoZoDetails(cancellationToken);
            var valuePropsQuavoZo = new ValuePropsResponseAdapter().Adapt(quavoZoResponseDto);
            var quavoZoVPData = new QuavoZoValuePropsCacheAdapter(_jsonSerializer).Adapt(valuePropsQuavoZo);
            // The old rows are cleared before the insert, so the table never holds stale and fresh
            // details side by side.
            await _cacheService.DeleteAllAsync<QuavoZoValuePropsCache>().ConfigureAwait(false);
            await _cacheService.InsertAsync(quavoZoVPData).ConfigureAwait(false);
            // The flag is set last. If the API call or a cache write throws, the flag keeps its
            // earlier value.
            QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = true;
            // Tracking runs only when Data exists and IsActive has a value. If Data is null, the
            // ?. yields null and the block is skipped.
            if (valuePropsQuavoZo.Data?.IsActive is not null)
            {
                var quavoZoVPTrackEventProperties = new Dictionary<string, string>();
                // Both profile values are sent as the ToString text of the fields, under fixed
                // property keys.
                quavoZoVPTrackEventProperties.Add("QuavoZoSubscription", valuePropsQuavoZo.Data?.IsActive.ToString()!);
                quavoZoVPTrackEventProperties.Add("QuavoZoUserCancelledSubscription", valuePropsQuavoZo.Data?.UserHasCanceled.ToString()!);
                if (quavoZoVPTrackEventProperties.Any())
                {
                    await _eventTrackingManager?.UpdateUserProfileAsync(quavoZoVPTrackEventProperties)!;
                }
            }
            return valuePropsQuavoZo;
        }

        public async Task<SubscribeResponseQuavoZo> Subscribe(QuavoZoSubscribeRequest request, CancellationToken cancellationToken)
        {
            var requestDto = new QuavoZoSubscribeRequestAdapter().Adapt(request);
            var response = await _quavoZoApi.Subscribe(requestDto, cancellationToken);
            // After subscribing, both the details flag and the global card balance flag are
            // cleared. Each is cleared only if the API call returns without throwing.
            QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;
            Globals.IsCardBalanceCacheEnabled = false;
            return new SubscribeResponseAdapter().Adapt(response);
        }

        public async Task<UnSubscribeResponseQuavoZo> Unsubscribe(CancellationToken cancellationToken)
        {               var response = await _quavoZoApi.UnSubscribe(cancellationToken);
            // Unsubscribing clears only the details flag. The card balance flag is left as it is,
            // unlike in Subscribe.
            QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;
            return new UnSubscribeResponseAdapter().Adapt(response);
        }

        public async Task<LuckyDrawWinnerQuavoZo> GetQuavoZoLuckyDrawWinnerDetails(CancellationToken cancellationToken)
        {
            var luckyDrawWinnerQuavoZoDto = await _quavoZoApi.GetQuavoZoLuckyDrawWinner(cancellationToken);
            return new LuckyDrawWinnerDataAdapter().Adapt(luckyDrawWinnerQuavoZoDto);
        }

        /// <summary>
        /// The empty catch swallows every exception, including cancellation, and returns whatever
        /// was assigned so far. If the cache read or API call fails, the result is null. If only
        /// the cache insert fails, the fresh API result is still returned.
        /// </summary>
        public async Task<LifeInsuranceRelationshipQuavoZo> GetQuavoZoLifeInsuranceRelationships(CancellationToken cancellationToken)
        {
            LifeInsuranceRelationshipQuavoZo? lifeInsuranceRelationshipQuavoZo = null;
            try
            {
                var lifeInsuranceRelationshipCacheAdapter = new QuavoZoLifeinsuranceRelationshipAdapter(_jsonSerializer);
                // Unlike the details cache, this read has no global flag. Any row in the table is
                // used without asking the API.
                var relationshipCache = await _cacheService.GetAllAsync<QuavoZoLifeInsuranceAddNomineeCache>().ConfigureAwait(false);
                var lifeInsuranceRelationshipQuavoZoCache = lifeInsuranceRelationshipCacheAdapter.Adapt(relationshipCache);
                if (lifeInsuranceRelationshipQuavoZoCache != null && lifeInsuranceRelationshipQuavoZoCache.Any())
                {
                    lifeInsuranceRelationshipQuavoZo = lifeInsuranceRelationshipQuavoZoCache.FirstOrDefault();
                }
                else
                {
                    var relationshipDto = await this._quavoZoApi.GetQuavoZoLifeInsuranceRelationships(cancellationToken).ConfigureAwait(false);
                    lifeInsuranceRelationshipQuavoZo = new LifeInsuranceRelationshipAdapter().Adapt(relationshipDto);
                    // The row is inserted without first deleting the table. The only path that
                    // reaches this insert is the one where the adapted cache is empty.
                    await _cacheService.InsertAsync(lifeInsuranceRelationshipCacheAdapter.Adapt(lifeInsuranceRelationshipQuavoZo)).ConfigureAwait(false);
                }

            }
            catch { }
            return lifeInsuranceRelationshipQuavoZo;
        }

     

        public async Task<LifeInsuranceAddNomineeDataResponseQuavoZo> PostQuavoZoLifeInsuranceAddNomineeDetails(LifeInsuranceAddNomineeRequestQuavoZo request, CancellationToken cancellationToken)
        {
            var requestDto = new QuavoZoLifeInsuranceAddNomineeRequestAdapter().Adapt(request);
            var response = await _quavoZoApi.PostQuavoZoLifeInsuranceAddNomineeDetails(requestDto, cancellationToken);
            
            return new LifeInsuranceAddNomineeDataResponseQuavoZoAdapter().Adapt(response);
        }

        /// <summary>
        /// There is no enabled flag here. A non-empty country table is always served, and nothing
        /// in this class clears it.
        /// </summary>
        public async Task<PhoneNumberCountryResponse> GetQuavoZoInsuranceSupportedCountries(CancellationToken cancellationToken)
        {
            var countryInsuranceCache = await _cacheService.GetAllAsync<QuavoZoCountryDetailsCache>().ConfigureAwait(false); 
            
             if (countryInsuranceCache != null && countryInsuranceCache.Any())
             {
                 var cacheAdapter = new QuavoZoCountryDetailsCacheAdapter(_jsonSerializer);
                 return cacheAdapter.Adapt(countryInsuranceCache).First();
             }   

            var quavoZoInsuranceResponseDto = await _quavoZoApi.GetQuavoZoInsuranceSupportedCountries(cancellationToken);
            var quavoZoPhoneNumberResponse = new PhoneNumberCountryResponseDataAdapter().Adapt(quavoZoInsuranceResponseDto);
          
            var quavoZoInsuranceCountyDetails = new QuavoZoCountryDetailsCacheAdapter(_jsonSerializer).Adapt(quavoZoPhoneNumberResponse);
            // As with the details cache, deleting before the insert keeps a single row, which is
            // the one the First() above reads.
            await _cacheService.DeleteAllAsync<QuavoZoCountryDetailsCache>().ConfigureAwait(false);
            await _cacheService.InsertAsync(quavoZoInsuranceCountyDetails).ConfigureAwait(false);
            return quavoZoPhoneNumberResponse;
        }

        public async Task<LifeInsuranceCertificateDetails> GetQuavoZoLifeInsuranceCertificate(CancellationToken cancellationToken)
        {
            var quavoZoLifeInsuranceResponseDto= await _quavoZoApi.GetQuavoZoLifeInsuranceCertificate(cancellationToken);
            return new LifeInsuranceCertificateDetailsAdapter().Adapt(quavoZoLifeInsuranceResponseDto);
        }

        /// <summary>
        /// The nominee id is passed to the API apart from the adapted body. The reply is mapped
        /// with the same adapter as the add-nominee call.
        /// </summary>
        public async Task<LifeInsuranceAddNomineeDataResponseQuavoZo> PostQuavoZoLifeInsuranceUpdateNomineeDetails(string nomineeId, LifeInsuranceUpdateNomineeRequestQuavoZo request, CancellationToken cancellationToken)
        {
            var requestDto = new QuavoZoLifeInsuranceUpdateNomineeRequestAdapter().Adapt(request);
            var response = await _quavoZoApi.PostQuavoZoLifeInsuranceUpdateNomineeDetails(nomineeId, requestDto, cancellationToken);

            return new LifeInsuranceAddNomineeDataResponseQuavoZoAdapter().Adapt(response);
        }
    }
}
