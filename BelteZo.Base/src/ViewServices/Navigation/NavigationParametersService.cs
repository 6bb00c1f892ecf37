/*
 * Keeps navigation parameters as strings keyed by name. Typed values are stored with ToString, and
 * other objects as JSON. GetParameter<T> parses them back, falling back to JSON. A blank or null
 * value deletes the key instead of storing it. Clear empties the store and also resets shared
 * static navigation state.
 */
using System;
using System.Collections.Generic;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Base.ViewServices.Navigation
{
    public class NavigationParametersService : INavigationParametersService
    {
        private readonly IJsonSerializer _jsonSerializer;
        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();
        
        public NavigationParametersService(IJsonSerializer jsonSerializer)
        {
            _jsonSerializer = jsonSerializer;
        }

        public void AddParameter(string key, string value)
        {
            // A blank key is ignored without error.
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(value))
            {
                DeleteParameter(key);
                return;
            }
            // Overwrites any earlier value for the same key.
            _parameters[key] = value;
        }

        public void AddParameter(string key, bool value)
        {
            AddParameter(key, value.ToString());
        }

        public void AddParameter(string key, int value)
        {
            AddParameter(key, value.ToString());
        }

        public void AddParameter(string key, double value)
        {
            // double and float use the current culture both here and in TryParse, so a value reads
            // back correctly only under the same culture.
            AddParameter(key, value.ToString());
        }

        public void AddParameter(string key, float value)
        {
            AddParameter(key, value.ToString());
        }

        public void AddParameter(string key, object value)
        {
            if (value == null)
            {
                DeleteParameter(key);
                return;
            }
            // The JSON passes through the string overload, so a blank serialisation result deletes
            // the key.
            AddParameter(key, _jsonSerializer.Serialize(value));
        }

        public string GetParameter(string key)
        {
            // A missing key gives an empty string, never null; a null key makes TryGetValue throw.
            return !_parameters.TryGetValue(key, out string value) ? string.Empty : value;
        }

        public T GetParameter<T>(string key)
        {
            if (_parameters.TryGetValue(key, out string value))
            {
                if (typeof(T) == typeof(string))
                {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
                // If parsing fails, the code falls through to JSON; for example, T int with "abc"
                // ends in Deserialize<int>.
                if (typeof(T) == typeof(double) && double.TryParse(value, out double doubleValue))
                {
                    return (T)Convert.ChangeType(doubleValue, typeof(T));
                }
                if (typeof(T) == typeof(float) && float.TryParse(value, out float floatValue))
                {
                    return (T)Convert.ChangeType(floatValue, typeof(T));
                }
                if (typeof(T) == typeof(int) && int.TryParse(value, out int intValue))
                {
                    return (T)Convert.ChangeType(intValue, typeof(T));
                }
                if (typeof(T) == typeof(bool) && bool.TryParse(value, out bool boolValue))
                {
                    return (T)Convert.ChangeType(boolValue, typeof(T));
                }
                return _jsonSerializer.Deserialize<T>(value);
            }
            // A missing key gives default(T), such as 0 for int or null for a class.
            return default;
        }

        public void DeleteParameter(string key)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                _parameters.Remove(key);
            }
        }

        public void Clear()
        {
            _parameters.Clear();

            // Besides the dictionary, the static fields on NavigationServiceParameters are reset
            // to their starting values.
            NavigationServiceParameters.WizardFlow = null;
            NavigationServiceParameters.WizardFlowOld = null;
            NavigationServiceParameters.EmailUpdateMode = EmailUpdateMode.None;
            NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = -1;
            NavigationServiceParameters.MoneyTransfer.C3ToC3_SelectedTopTab = -1;
            NavigationServiceParameters.MobileRecharge.SelectedTopTab = -1;
            NavigationServiceParameters.MobileRecharge.Products_SelectedTopTab = -1;
            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.None;
            NavigationServiceParameters.PinReveal.Origin = null;
            NavigationServiceParameters.Dashboard_ShowPopup = false;
            NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.Full;
            NavigationServiceParameters.ResumeToNavigationKey = string.Empty;
        }
    }
}
