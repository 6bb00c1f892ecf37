/*
 * Maps user profile property names to the snake_case names used as Firebase user properties. The
 * string constants are the Firebase names, and the switch pairs each of the 35 constants with
 * exactly one incoming name. Most incoming names are the PascalCase form of the same words, though
 * many targets are shortened, as with bal_enq_sub. Any name outside the switch falls through
 * unchanged, so the method returns null only when given null.
 */
namespace BelteZo.Models.Monitoring
{
    public static class FirebaseUserProperties
    {
        /// <summary>
        /// Each value matches its identifier exactly. Because these are const, the strings are
        /// copied into calling code at compile time, so code in other assemblies picks up a changed
        /// value only after it is rebuilt.
        /// </summary>
        public const string bal_enq_sub = "bal_enq_sub";
        public const string c3id = "c3id";
        public const string email = "email";
        public const string emirates_id_status = "emirates_id_status";
        public const string first_name = "first_name";
        public const string name = "name";
        public const string has_int_mr_trans = "has_int_mr_trans";
        public const string has_local_mr_trans = "has_local_mr_trans";
        public const string has_mt_trans = "has_mt_trans";
        public const string identity = "identity";
        public const string last_name = "last_name";
        public const string loyalty_counter = "loyalty_counter";
        public const string nationality = "nationality";
        public const string phone = "phone";
        public const string req_pass_reset = "req_pass_reset";
        public const string rmt_profile_status = "rmt_profile_status";
        public const string sal_alerts_sub = "sal_alerts_sub";
        public const string sec_alerts_sub = "sec_alerts_sub";
        public const string corporate_name = "corporate_name";
        public const string corporate_id = "corporate_id";
        public const string employee_id = "employee_id";
        public const string date_of_birth = "date_of_birth";
        public const string registration_date = "registration_date";
        public const string eid_exp_date = "eid_exp_date";
        public const string has_mt_benef = "has_mt_benef";
        public const string passport_status = "passport_status";
        public const string is_verified = "is_verified";
        public const string has_bp_trans = "has_bp_trans";
        public const string app_language = "app_language";
        public const string hr_sub_status = "hr_sub_status";
        public const string labour_card_id = "labour_card_id";
        public const string biometrics_status = "biometrics_status";
        public const string is_eligible_bnpl = "is_eligible_bnpl";
        public const string c3_payplus_sub = "c3_payplus_sub";
        public const string c3_payplus_user_cancelled = "c3_payplus_user_cancelled";

        /// <summary>
        /// Translates a EvvaDor user profile property name into the matching Firebase user
        /// property name from the constants above.
        /// </summary>
        public static string MapEvvaDorUserProfileProperty(string evvaDorUserProfileProperty)
        {
            // The match is exact and case-sensitive, because a C# string switch compares
            // ordinally. "C3Id" maps to c3id, but "C3ID" or "c3Id" falls to the default and comes
            // back as given. Adding a property therefore means adding both a constant above and a
            // case here with the precise incoming spelling.
            switch (evvaDorUserProfileProperty)
            {
                case "BalanceEnquirySubscription":
                    return bal_enq_sub;
                case "C3Id":
                    return c3id;
                case "Email":
                    return email;
                case "EmiratesIdStatus":
                    return emirates_id_status;
                case "FirstName":
                    return first_name;
                // "Name" and "FirstName" are separate inputs with separate targets, name and
                // first_name, so neither stands in for the other.
                case "Name":
                    return name;
                // Targets here are abbreviated rather than derived word for word, so the pairing
                // has to be read from the case and not guessed.
                case "HasInternationalMobileRechargeTransactions":
                    return has_int_mr_trans;
                case "HasLocalMobileRechargeTransactions":
                    return has_local_mr_trans;
                case "HasMoneyTransferTransactions":
                    return has_mt_trans;
                case "Identity":
                    return identity;
                case "LastName":
                    return last_name;
                case "LoyaltyCounter":
                    return loyalty_counter;
                case "Nationality":
                    return nationality;
                case "Phone":
                    return phone;
                case "RequiresPasswordReset":
                    return req_pass_reset;
                case "RmtProfileStatus":
                    return rmt_profile_status;
                case "SalaryAlertsSubscription":
                    return sal_alerts_sub;
                case "SecurityAlertsSubscription":
                    return sec_alerts_sub;
                case "CorporateName":
                    return corporate_name;
                case "CorporateId":
                    return corporate_id;
                case "EmployeeId":
                    return employee_id;
                case "DateOfBirth":
                    return date_of_birth;
                case "RegistrationDate":
                    return registration_date;
                // Spelled with "ID", unlike "EmiratesIdStatus" above, so "EmiratesIdExpiryDate"
                // would miss this case and be returned unchanged.
                case "EmiratesIDExpiryDate":
                    return eid_exp_date;
                case "HasMoneyTransferBeneficiary":
                    return has_mt_benef;
                case "PassportStatus":
                    return passport_status;
                case "IsVerified":
                    return is_verified;
                case "HasBillPaymentsTransactions":
                    return has_bp_trans;
                // The target's words differ from the input's, so searching the constants for the
                // input name finds nothing; the link exists only in this case.
                case "DraraRixLanguage":
                    return app_language;
                case "HRSubscriptionStatus":
                    return hr_sub_status;
                case "LabourCardId":
                    return labour_card_id;
                case "BiometricsStatus":
                    return biometrics_status;
                case "IsEligibleForBnpl":
                    return is_eligible_bnpl;
                // Maps to c3_payplus_sub, so the Firebase name differs from the EvvaDor one.
                case "QuavoZoSubscription":
                    return c3_payplus_sub;
                case "QuavoZoUserCancelledSubscription":
                    return c3_payplus_user_cancelled;
                // Unknown names, and null, come back unchanged rather than being dropped. An
                // unmapped property is therefore still sent, under its EvvaDor name.
                default: return evvaDorUserProfileProperty;
            }
        }
    }
}
