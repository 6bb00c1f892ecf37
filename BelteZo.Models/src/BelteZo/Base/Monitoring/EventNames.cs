/*
 * Defines a catalogue of string constants, some directly in one static class and the rest in
 * nested classes grouped by flow, so callers write EventNames.X or EventNames.Group.X instead of
 * repeating literal text. Every field is a public const string. There are no methods, no shared
 * state and no required call order; each member carries only its exact text. Because the fields
 * are const, the C# compiler copies each value into every assembly that references it, so an
 * edited value reaches a caller only after that caller is rebuilt. Ordinal string comparison is
 * case-sensitive, so casing, underscores and spelling inside each literal are part of its
 * identity.
 */
namespace BelteZo.Base.Monitoring;


/// <summary>
/// A static class cannot be instantiated, so it serves only as a container for these constants and
/// the nested classes below. Top-level members are reached as EventNames.member and nested ones as
/// EventNames.Group.member. Each class is its own scope, so a nested member may reuse a top-level
/// member's name or text without a compile error. Expiry_card_status_screen_CTA_click, which
/// appears both here and in ExpiringCardRenewal, is one such case.
/// </summary>
public static class EventNames
{

    /// <summary>
    /// The values from here to v2_dashboard_open share the v2_dashboard_ prefix, and the three that
    /// follow end in _screen_opens and start with bal_, salary_ or security_ instead. A prefix
    /// match on v2_dashboard_ also catches v2_dashboard_popup, which is declared further down, but
    /// none of those three.
    /// </summary>
    public const string v2_dashboard_activate_card = "v2_dashboard_activate_card";
    public const string v2_dashboard_nav_recharge = "v2_dashboard_nav_recharge";
    public const string v2_dashboard_nav_transfer = "v2_dashboard_nav_transfer";
    public const string v2_dashboard_recharge_my_number = "v2_dashboard_recharge_my_number";
    public const string v2_dashboard_recharge_now = "v2_dashboard_recharge_now";
    public const string v2_dashboard_recharge_view_all = "v2_dashboard_recharge_view_all";
    public const string v2_dashboard_security_alerts = "v2_dashboard_security_alerts";
    public const string v2_dashboard_sub_balance_enquiry = "v2_dashboard_sub_balance_enquiry";
    public const string v2_dashboard_tips = "v2_dashboard_tips";
    public const string v2_dashboard_unblock_card = "v2_dashboard_unblock_card";
    public const string v2_dashboard_whatsapp = "v2_dashboard_whatsapp";
    public const string v2_dashboard_open = "v2_dashboard_open";
    /// <summary>
    /// bal_summary_screen_opens, salary_summary_screen_opens and security_summary_screen_opens
    /// share only the _summary_screen_opens ending, so code that recognises all three has to test
    /// that suffix rather than a common prefix.
    /// </summary>
    public const string bal_summary_screen_opens = "bal_summary_screen_opens";
    public const string salary_summary_screen_opens = "salary_summary_screen_opens";
    /// <summary>
    /// This value differs from v2_security_summary_screen_opens, declared further down, only by the
    /// leading v2_. They are two distinct strings, and an exact match on one never equals the
    /// other.
    /// </summary>
    public const string security_summary_screen_opens = "security_summary_screen_opens";

    /// <summary>
    /// The mobile-number login outcome is split into a _success value and a _fail value, so each
    /// outcome is its own string. The biometric login outcome uses v2_login_bio_success further
    /// down, and the Biometrics group uses a different spelling again, bio_login_success, so the
    /// three success values never compare equal.
    /// </summary>
    public const string v2_login_mobile_mobilenumber_success = "v2_login_mobile_mobilenumber_success";
    public const string v2_login_mobile_mobilenumber_fail = "v2_login_mobile_mobilenumber_fail";
    public const string v2_login_cta_click = "v2_login_cta_click";
    public const string v2_login_register = "v2_login_register";


    /// <summary>
    /// Most recharge values follow v2_recharge_, then local_ or intl_, then the step. Both flows
    /// have benef_select, make, otp_next, personal_details_next, select and
    /// bundle_selection_screen_open. Where the international flow has intl_bundle_select, the local
    /// flow has local_amount_select instead.
    /// </summary>
    public const string v2_recharge_calling_card_make = "v2_recharge_calling_card_make";
    public const string v2_recharge_calling_card_select = "v2_recharge_calling_card_select";
    public const string v2_recharge_cancel = "v2_recharge_cancel";
    public const string v2_recharge_intl_benef_select = "v2_recharge_intl_benef_select";
    public const string v2_recharge_intl_bundle_select = "v2_recharge_intl_bundle_select";
    public const string v2_recharge_intl_make = "v2_recharge_intl_make";
    public const string v2_recharge_intl_otp_next = "v2_recharge_intl_otp_next";
    public const string v2_recharge_intl_personal_details_next = "v2_recharge_intl_personal_details_next";
    public const string v2_recharge_intl_select = "v2_recharge_intl_select";
    public const string v2_recharge_local_amount_select = "v2_recharge_local_amount_select";
    public const string v2_recharge_local_benef_select = "v2_recharge_local_benef_select";
    public const string v2_recharge_local_make = "v2_recharge_local_make";
    public const string v2_recharge_local_otp_next = "v2_recharge_local_otp_next";
    public const string v2_recharge_local_personal_details_next = "v2_recharge_local_personal_details_next";
    public const string v2_recharge_local_select = "v2_recharge_local_select";
    /// <summary>
    /// The two display-name values differ only by the inserted descriptive_, so neither is a prefix
    /// of the other. v2_recharge_product_display_name_seen diverges from the longer value at the
    /// letter after product_d.
    /// </summary>
    public const string v2_recharge_product_descriptive_display_name_seen = "v2_recharge_product_descriptive_display_name_seen";
    public const string v2_recharge_product_display_name_seen = "v2_recharge_product_display_name_seen";
    public const string v2_recharge_local_bundle_selection_screen_open = "v2_recharge_local_bundle_selection_screen_open";
    public const string v2_recharge_intl_bundle_selection_screen_open = "v2_recharge_intl_bundle_selection_screen_open";
    /// <summary>
    /// phonebook and phonebook_select sit among the recharge values but carry no v2_recharge_
    /// prefix. phonebook is itself the start of phonebook_select, so a StartsWith test for
    /// phonebook matches both values.
    /// </summary>
    public const string phonebook = "phonebook";
    public const string phonebook_select = "phonebook_select";


    /// <summary>
    /// Sign-up values share v2_signup_. Three steps split into _submit, _success and _error
    /// variants: mobilenumber, otp and security_code, and otp also has a _resend value.
    /// card_number_submit, password_submit, add_email and email_skip have no matching success or
    /// error value in this class.
    /// </summary>
    public const string v2_signup_which_card = "v2_signup_which_card";
    public const string v2_signup_card_number_submit = "v2_signup_card_number_submit";
    public const string v2_signup_email_skip = "v2_signup_email_skip";
    public const string v2_signup_go_to_login = "v2_signup_go_to_login";
    public const string v2_signup_mobilenumber_error = "v2_signup_mobilenumber_error";
    public const string v2_signup_mobilenumber_submit = "v2_signup_mobilenumber_submit";
    public const string v2_signup_mobilenumber_success = "v2_signup_mobilenumber_success";
    public const string v2_signup_otp_error = "v2_signup_otp_error";
    public const string v2_signup_otp_resend = "v2_signup_otp_resend";
    public const string v2_signup_otp_submit = "v2_signup_otp_submit";
    public const string v2_signup_otp_success = "v2_signup_otp_success";
    public const string v2_signup_password_submit = "v2_signup_password_submit";
    public const string v2_signup_add_email = "v2_signup_add_email";
    public const string v2_signup_security_code_submit = "v2_signup_security_code_submit";
    public const string v2_signup_security_code_success = "v2_signup_security_code_success";
    public const string v2_signup_security_code_error = "v2_signup_security_code_error";
    /// <summary>
    /// This value keeps its letters exactly as its name does, so it does not begin with v2_signup_.
    /// A prefix match for the sign-up values above leaves it out, and only an exact match on this
    /// text finds it.
    /// </summary>
    public const string v2_singup_iamready = "v2_singup_iamready";

    /// <summary>
    /// The extra spaces after each equals sign only align the literals; whitespace outside the
    /// quotes is not part of any value. The front_eid and back_eid steps both have info_next,
    /// capture, upload and error. Only the front side also has info_noeid, clear and
    /// take_photo_again. kyc_success is a prefix of kyc_success_alternate.
    /// </summary>
    public const string kyc_front_eid_info_next =       "kyc_front_eid_info_next";
    public const string kyc_front_eid_info_noeid =      "kyc_front_eid_info_noeid";
    public const string kyc_front_eid_capture =         "kyc_front_eid_capture";
    public const string kyc_front_eid_upload =          "kyc_front_eid_upload";
    public const string kyc_front_eid_error =           "kyc_front_eid_error";
    public const string kyc_front_eid_clear =           "kyc_front_eid_clear";
    public const string kyc_front_eid_take_photo_again = "kyc_front_eid_take_photo_again";
    public const string kyc_back_eid_info_next =        "kyc_back_eid_info_next";
    public const string kyc_back_eid_capture =          "kyc_back_eid_capture";
    public const string kyc_back_eid_upload =           "kyc_back_eid_upload";
    public const string kyc_back_eid_error =            "kyc_back_eid_error";
    public const string kyc_check_eid_details_next =    "kyc_check_eid_details_next";
    public const string kyc_take_selfie_capture =       "kyc_take_selfie_capture";
    public const string kyc_take_selfie_error =         "kyc_take_selfie_error";
    public const string kyc_take_selfie_info_next =     "kyc_take_selfie_info_next";
    /// <summary>
    /// kyc_face_check_continue, kyc_check_eid_details_next and the kyc_take_selfie_ values do not
    /// start with kyc_front_ or kyc_back_, so a match on either side's prefix covers only the
    /// capture and upload steps for that side.
    /// </summary>
    public const string kyc_face_check_continue =       "kyc_face_check_continue";
    public const string kyc_success =                   "kyc_success";
    public const string kyc_success_alternate =         "kyc_success_alternate";


    /// <summary>
    /// This value holds two underscores in a row between bankdetails and acno, so it must be
    /// matched with both. It is distinct from v2_transfer_acno and from
    /// v2_transfer_phl_bankdetails_acno_next, both declared nearby.
    /// </summary>
    public const string v2_transfer_bankdetails__acno = "v2_transfer_bankdetails__acno";
    public const string v2_transfer_bankdetails_search = "v2_transfer_bankdetails_search";
    public const string v2_transfer_benef_confirm_next = "v2_transfer_benef_confirm_next";
    public const string v2_transfer_benef_myself = "v2_transfer_benef_myself";
    public const string v2_transfer_benef_otp_next = "v2_transfer_benef_otp_next";
    public const string v2_transfer_benef_select = "v2_transfer_benef_select";
    public const string v2_transfer_benef_someone_else = "v2_transfer_benef_someone_else";
    public const string v2_transfer_cancel = "v2_transfer_cancel";
    /// <summary>
    /// The ind_ values split on whether an ifsc is given (ifsc_next) or not (the noifsc values).
    /// v2_transfer_ind_noifsc is a prefix of the other three noifsc values, so a StartsWith test on
    /// it matches all four.
    /// </summary>
    public const string v2_transfer_ind_ifsc_next = "v2_transfer_ind_ifsc_next";
    public const string v2_transfer_ind_noifsc = "v2_transfer_ind_noifsc";
    public const string v2_transfer_ind_noifsc_acno_next = "v2_transfer_ind_noifsc_acno_next";
    public const string v2_transfer_ind_noifsc_bank_select = "v2_transfer_ind_noifsc_bank_select";
    public const string v2_transfer_ind_noifsc_next = "v2_transfer_ind_noifsc_next";
    public const string v2_transfer_make_transfer = "v2_transfer_make_transfer";
    /// <summary>
    /// The pak_ steps use two prefixes. transfer_pak_acno_iban_next lacks the leading v2_ that
    /// v2_transfer_pak_bank_select, v2_transfer_pak_bankdetails_next and v2_transfer_pak_noiban
    /// carry, so a v2_transfer_pak_ prefix match misses it.
    /// </summary>
    public const string v2_transfer_pak_bank_select = "v2_transfer_pak_bank_select";
    public const string v2_transfer_pak_bankdetails_next = "v2_transfer_pak_bankdetails_next";
    public const string transfer_pak_acno_iban_next = "transfer_pak_acno_iban_next";
    public const string v2_transfer_pak_noiban = "v2_transfer_pak_noiban";
    public const string v2_transfer_personal_details_next = "v2_transfer_personal_details_next";
    public const string v2_transfer_phl_bankdetails_acno_next = "v2_transfer_phl_bankdetails_acno_next";
    public const string v2_transfer_phl_bankdetails_search = "v2_transfer_phl_bankdetails_search";
    /// <summary>
    /// The two send_now values differ only in their final segment, dboard or main.
    /// v2_transfer_send_AED contains upper-case letters, so a case-sensitive comparison has to use
    /// that exact casing to match it.
    /// </summary>
    public const string v2_transfer_send_now_dboard = "v2_transfer_send_now_dboard";
    public const string v2_transfer_send_now_main = "v2_transfer_send_now_main";
    public const string v2_transfer_send_AED = "v2_transfer_send_AED";
    public const string v2_transfer_send_foreign = "v2_transfer_send_foreign";
    /// <summary>
    /// These two values have no v2_ prefix. transfer_make_transfer_app_success is distinct from
    /// v2_transfer_make_transfer above and from transfer_make_transfer_alternate in MoneyTransfer,
    /// although the last two share the text transfer_make_transfer.
    /// </summary>
    public const string transfer_cashpickup_otp_submit = "transfer_cashpickup_otp_submit";
    public const string transfer_make_transfer_app_success = "transfer_make_transfer_app_success";

    public const string v2_ts_and_cs_accept = "v2_ts_and_cs_accept";


    /// <summary>
    /// The alert subscription values cover three topics, bal, salary and security, and each topic
    /// appears once under manage_subs_, subscribe_ and unsubcribe_. v2_subscribe_bal is not a
    /// prefix of v2_unsubcribe_bal, because the latter starts with v2_unsub.
    /// </summary>
    public const string v2_manage_subs_bal = "v2_manage_subs_bal";
    public const string v2_manage_subs_salary = "v2_manage_subs_salary";
    public const string v2_manage_subs_security = "v2_manage_subs_security";
    public const string v2_subscribe_bal = "v2_subscribe_bal";
    public const string v2_subscribe_salary = "v2_subscribe_salary";
    public const string v2_subscribe_security = "v2_subscribe_security";
    /// <summary>
    /// These three values match their names letter for letter and have no s between unsub and
    /// cribe, so a text search for unsubscribe finds none of them.
    /// </summary>
    public const string v2_unsubcribe_bal = "v2_unsubcribe_bal";
    public const string v2_unsubcribe_salary = "v2_unsubcribe_salary";
    public const string v2_unsubcribe_security = "v2_unsubcribe_security";
    /// <summary>
    /// This value is separate from security_sms_awareness_notnow in
    /// SecuritySmsSubscriptionAwareness. The two strings never compare equal.
    /// </summary>
    public const string v2_security_sms_notnow = "v2_security_sms_notnow";

    /// <summary>
    /// Although it is declared apart from the dashboard values at the top, this value shares their
    /// v2_dashboard_ prefix and falls into any prefix match on it.
    /// </summary>
    public const string v2_dashboard_popup = "v2_dashboard_popup";


    /// <summary>
    /// The atmpin_ values name four entry points: loginscreen_seenow, loginscreen_seelater,
    /// dashboard and profile. Steps follow, each with a forward value and a back or close value.
    /// atmpin_cardnumber is a prefix of atmpin_cardnumber_back, and atmpin_securitycode is a prefix
    /// of atmpin_securitycode_back, so matching these pairs needs exact comparison.
    /// </summary>
    public const string atmpin_loginscreen_seenow = "atmpin_loginscreen_seenow";
    public const string atmpin_loginscreen_seelater = "atmpin_loginscreen_seelater";
    public const string atmpin_dashboard = "atmpin_dashboard";
    public const string atmpin_profile = "atmpin_profile";
    public const string atmpin_carddetails_next = "atmpin_carddetails_next";
    public const string atmpin_carddetails_close = "atmpin_carddetails_close";
    public const string atmpin_cardnumber = "atmpin_cardnumber";
    public const string atmpin_cardnumber_back = "atmpin_cardnumber_back";
    public const string atmpin_securitycode = "atmpin_securitycode";
    public const string atmpin_securitycode_back = "atmpin_securitycode_back";
    /// <summary>
    /// The two blocked24hours values begin with atm_ rather than atmpin_, so an atmpin_ prefix
    /// match leaves them out even though they sit in the same run.
    /// </summary>
    public const string atm_blocked24hours_close = "atm_blocked24hours_close";
    public const string atm_blocked24hours_dial = "atm_blocked24hours_dial";
    public const string atmpin_nobodycanseescreen_showpin = "atmpin_nobodycanseescreen_showpin";
    public const string atmpin_nobodycanseescreen_close = "atmpin_nobodycanseescreen_close";
    /// <summary>
    /// The three kyc values here begin with atmpin_kyc_ rather than kyc_, so they do not fall under
    /// a kyc_ prefix match on the identity steps above or the passport values below.
    /// </summary>
    public const string atmpin_kyc_youwillneedyoureidto_dial = "atmpin_kyc_youwillneedyoureidto_dial";
    public const string atmpin_kyc_manualverification_close = "atmpin_kyc_manualverification_close";
    public const string atmpin_kyc_manualverification_call = "atmpin_kyc_manualverification_call";

    public const string transfer_video = "transfer_video"; //money transfer
    /// <summary>
    /// These transfer_ values lack the v2_ prefix. transfer_video, on the line above, is the start
    /// of transfer_video_play, transfer_video_pause, transfer_video_completed and
    /// transfer_video_play_50s in MoneyTransfer, so a StartsWith test on it matches those as well.
    /// </summary>
    public const string transfer_add_benef = "transfer_add_benef";
    public const string transfer_benef = "transfer_benef";
    public const string transfer_enter_amount = "transfer_enter_amount";
    public const string transfer_delete_confirm = "transfer_delete_confirm";
    public const string transfer_select_country = "transfer_select_country";
    public const string transfer_select_method = "transfer_select_method";

    public const string referral_invite_friends = "referral_invite_friends"; //referral
    /// <summary>
    /// This value is a prefix of dashboard_referral_offergetaed100, declared further down, so the
    /// two can only be told apart by an exact match.
    /// </summary>
    public const string dashboard_referral = "dashboard_referral";

    /// <summary>
    /// The passport values share kyc_passport_. Their retry value ends in try_again, while the
    /// front_eid retry above ends in take_photo_again, so the two retries share no suffix.
    /// </summary>
    public const string kyc_passport_upload = "kyc_passport_upload";
    public const string kyc_passport_camera = "kyc_passport_camera";
    public const string kyc_passport_clear = "kyc_passport_clear";
    public const string kyc_passport_try_again = "kyc_passport_try_again";

    /// <summary>
    /// dashboard_c3toc3 starts with dashboard_, not c3toc3_, so a c3toc3_ prefix match skips it.
    /// c3toc3_make_transfer is a prefix of c3toc3_make_transfer_alternate, and
    /// c3toc3_cancel_payment is a prefix of c3toc3_cancel_payment_confirm. Further c3toc3_ values
    /// are declared later in this class, including c3toc3_select_benef_screen_open, which extends
    /// c3toc3_select_benef.
    /// </summary>
    public const string dashboard_c3toc3 = "dashboard_c3toc3";
    public const string c3toc3_add_benef = "c3toc3_add_benef";
    public const string c3toc3_select_benef = "c3toc3_select_benef";
    public const string c3toc3_details_next = "c3toc3_details_next";
    public const string c3toc3_otp_next = "c3toc3_otp_next";
    public const string c3toc3_enter_amount = "c3toc3_enter_amount";
    public const string c3toc3_make_transfer = "c3toc3_make_transfer";
    public const string c3toc3_make_transfer_alternate = "c3toc3_make_transfer_alternate";
    public const string c3toc3_cancel_payment = "c3toc3_cancel_payment";
    public const string c3toc3_cancel_payment_confirm = "c3toc3_cancel_payment_confirm";

    /// <summary>
    /// Casing differs within this run. Profile_Deleteaccount, Change_Lang and the Deleteaccount_
    /// value start with capitals, while change_lang_cont and signup_lang_cont do not. Under
    /// case-sensitive comparison, Change_Lang is therefore not a prefix of change_lang_cont.
    /// </summary>
    public const string Profile_Deleteaccount = "Profile_Deleteaccount";
    public const string Deleteaccount_whatsapp = "Deleteaccount_whatsapp";
    public const string Change_Lang = "Change_Lang";
    public const string change_lang_cont = "change_lang_cont";
    public const string signup_lang_cont = "signup_lang_cont";

    /// <summary>
    /// This value and transfer_success_getAED100 end with the same letters in different casing,
    /// getaed100 and getAED100, so no single case-sensitive suffix test matches both.
    /// </summary>
    public const string dashboard_referral_offergetaed100 = "dashboard_referral_offergetaed100";
    public const string dashboard_view_all_trx = "dashboard_view_all_trx";
    /// <summary>
    /// The transfer_success_ values share one prefix. The two transfer_status_ referral values
    /// differ by detail_ in the middle, so neither is a prefix of the other.
    /// </summary>
    public const string transfer_success_loyalty_next = "transfer_success_loyalty_next";
    public const string transfer_success_getAED100 = "transfer_success_getAED100";
    public const string transfer_success_checkstatus = "transfer_success_checkstatus";
    public const string transfer_status_referral = "transfer_status_referral";
    public const string transfer_status_detail_referral = "transfer_status_detail_referral";
    /// <summary>
    /// These profile_ values begin with a lower-case p, unlike Profile_Deleteaccount above. A
    /// case-sensitive match on profile_ therefore leaves that one out. nav_profile starts with nav_
    /// and is not covered either.
    /// </summary>
    public const string profile_referral = "profile_referral";
    public const string nav_profile = "nav_profile";
    public const string profile_whatsapp = "profile_whatsapp";
    public const string profile_manage_sub = "profile_manage_sub";
    public const string profile_setting_selected = "profile_setting_selected";

    /// <summary>
    /// The seen and click values share dashboard_carousel_banner_ and differ only in their final
    /// word. v3_dashboard_banner_click, declared further down, has a different prefix and is not
    /// part of this pair.
    /// </summary>
    public const string dashboard_carousel_banner_seen = "dashboard_carousel_banner_seen";
    public const string dashboard_carousel_banner_click = "dashboard_carousel_banner_click";
    public const string v2_security_summary_screen_opens = "v2_security_summary_screen_opens";
    public const string v2_transfer_acno = "v2_transfer_acno";
    /// <summary>
    /// v2_transfer_status is a prefix of v2_transfer_status_detail on the next line, so a
    /// StartsWith test on the shorter value matches both.
    /// </summary>
    public const string v2_transfer_status = "v2_transfer_status";
    public const string v2_transfer_status_detail = "v2_transfer_status_detail";
    /// <summary>
    /// v2_recharge_screen_open, v2_recharge_beneficiaries_new_screen_open,
    /// v2_recharge_status_screen_open and v2_recharge_history_screen_open all end in _screen_open.
    /// recharge_add_existing_beneficiary lacks the v2_ prefix the others carry.
    /// </summary>
    public const string v2_recharge_screen_open = "v2_recharge_screen_open";
    public const string v2_recharge_promo_banner_click = "v2_recharge_promo_banner_click";
    public const string v2_recharge_operator_select = "v2_recharge_operator_select";
    public const string recharge_add_existing_beneficiary = "recharge_add_existing_beneficiary";
    /// <summary>
    /// bottomnav_item_click differs from bottomnavbar_EWA in EWA at the character after bottomnav,
    /// so a match on bottomnav_ excludes that value. It also differs from middlenav_item_click in
    /// QuickActions only in its first word.
    /// </summary>
    public const string bottomnav_item_click = "bottomnav_item_click";
    public const string v2_recharge_beneficiaries_new_screen_open = "v2_recharge_beneficiaries_new_screen_open";
    public const string c3toc3_screen_open = "c3toc3_screen_open";
    public const string v2_virgin_amount_select = "v2_virgin_amount_select";
    /// <summary>
    /// This value orders local and recharge the opposite way from v2_recharge_local_amount_select
    /// near the top, so the two are separate strings. Neither is found by a prefix match written
    /// for the other.
    /// </summary>
    public const string v2_local_recharge_amount_select = "v2_local_recharge_amount_select";
    public const string v2_virgin_recharge_make = "v2_virgin_recharge_make";
    /// <summary>
    /// This value is distinct from v2_recharge_calling_card_select at the top, which has no local_
    /// segment.
    /// </summary>
    public const string v2_recharge_local_calling_card_select = "v2_recharge_local_calling_card_select";
    public const string v2_recharge_status_screen_open = "v2_recharge_status_screen_open";

    /// <summary>
    /// The new_bundle_select values are separate from v2_recharge_intl_bundle_select at the top.
    /// For the local flow there is no plain bundle_select value, only this new_ one.
    /// </summary>
    public const string v2_recharge_intl_new_bundle_select = "v2_recharge_intl_new_bundle_select";
    public const string v2_recharge_local_new_bundle_select = "v2_recharge_local_new_bundle_select";
    public const string v2_login_bio_success = "v2_login_bio_success";

    /// <summary>
    /// The two login profile values differ only in their final segment, by_phonenumber or
    /// by_biometrics, so they share the prefix v2_login_profile_by_.
    /// </summary>
    public const string v2_login_profile_by_phonenumber = "v2_login_profile_by_phonenumber";
    public const string v2_login_profile_by_biometrics = "v2_login_profile_by_biometrics";

    /// <summary>
    /// The four video values here share one prefix. They use started_playing and screen_active_time
    /// endings like the auto-renewal video values below, but end their language value in
    /// change_language_click where those end in change_language.
    /// </summary>
    public const string nol_video_screen_open = "nol_video_screen_open";
    public const string nol_video_started_playing = "nol_video_started_playing";
    public const string nol_video_screen_active_time = "nol_video_screen_active_time";
    public const string nol_video_change_language_click = "nol_video_change_language_click";
    public const string v2_device_network_status = "v2_device_network_status";

    /// <summary>
    /// ActivateNewCard_ and Activatenewcard_ differ in casing. The two submit values and the two
    /// screen-open values therefore share no case-sensitive prefix.
    /// Expiry_card_status_screen_CTA_click on the next line has exactly the same text as the member
    /// of that name in ExpiringCardRenewal.
    /// </summary>
    public const string ActivateNewCard_submit = "ActivateNewCard_submit";
    public const string Expiry_card_status_screen_CTA_click = "Expiry_card_status_screen_CTA_click";
    public const string ActivateNewCard_CVV_submit = "ActivateNewCard_CVV_submit";
    public const string Activatenewcard_waiting_screen_open = "Activatenewcard_waiting_screen_open";
    public const string Activatenewcard_congratulations_screen_open = "Activatenewcard_congratulations_screen_open";
    public const string DraraRix_app_open = "DraraRix_app_open";
    public const string v3_dashboard_banner_click = "v3_dashboard_banner_click";

    /// <summary>
    /// c3toc3_select_benef_screen_open extends c3toc3_select_benef above, so a StartsWith test on
    /// the shorter value matches both.
    /// </summary>
    public const string c3toc3_select_benef_screen_open = "c3toc3_select_benef_screen_open";
    public const string c3toc3_benef_confirm_delete = "c3toc3_benef_confirm_delete";
    /// <summary>
    /// The create_password_ values here share their prefix with the tooltip, pointer and guidance
    /// values in ForgotPassword. change_password on its own is the start of every ChangePassword
    /// value, for example change_password_pin_submit, so only exact comparison separates it from
    /// them.
    /// </summary>
    public const string create_password_screen_open = "create_password_screen_open";
    public const string create_password_back_button_click = "create_password_back_button_click";
    public const string create_password_watch_video_click = "create_password_watch_video_click";
    public const string change_password = "change_password";
    public const string v2_recharge_history_screen_open = "v2_recharge_history_screen_open";

    /// <summary>
    /// Most values from here share v2_recharge_auto_renewal_. The video values under that prefix
    /// use the endings started_playing, load_error, screen_active_time and change_language.
    /// </summary>
    public const string v2_recharge_done_cta_click = "v2_recharge_done_cta_click";
    public const string v2_recharge_auto_renewal_toggle_click= "v2_recharge_auto_renewal_toggle_click";
    /// <summary>
    /// This value has no auto_ segment, so it starts with v2_recharge_renewal_ and is missed by a
    /// v2_recharge_auto_renewal_ prefix match, even though it sits among those values.
    /// </summary>
    public const string v2_recharge_renewal_confirmation_popup_response = "v2_recharge_renewal_confirmation_popup_response";
    public const string v2_recharge_auto_renewal_activate_click = "v2_recharge_auto_renewal_activate_click";
    public const string v2_recharge_auto_renewal_cancel_click = "v2_recharge_auto_renewal_cancel_click";
    public const string v2_recharge_auto_renewal_details = "v2_recharge_auto_renewal_details";
    public const string v2_recharge_auto_renewal_video_started_playing = "v2_recharge_auto_renewal_video_started_playing";
    public const string v2_recharge_auto_renewal_video_load_error = "v2_recharge_auto_renewal_video_load_error";
    public const string v2_recharge_auto_renewal_video_screen_active_time = "v2_recharge_auto_renewal_video_screen_active_time";
    public const string v2_recharge_auto_renewal_video_change_language = "v2_recharge_auto_renewal_video_change_language";

    /// <summary>
    /// The Ratexp_ values and the two rates_experiment_ values use different prefixes and casing,
    /// so a match written for either group misses the other.
    /// </summary>
    public const string Ratexp_do_recharge_video = "Ratexp_do_recharge_video";
    public const string Ratexp_go_to_dashboard_video = "Ratexp_go_to_dashboard_video";
    public const string Ratexp_change_lang_video = "Ratexp_change_lang_video";
    public const string Ratexp_video_started = "Ratexp_video_started";
    public const string Ratexp_video_load_error = "Ratexp_video_load_error";
    public const string Ratexp_screen_active_time = "Ratexp_screen_active_time";
    public const string rates_experiment_check_group = "rates_experiment_check_group";
    public const string rates_experiment_recharge_bundle_details = "rates_experiment_recharge_bundle_details";

    /// <summary>
    /// Declared apart from the run above, this value still shares v2_recharge_auto_renewal_ and
    /// falls under any prefix match on it.
    /// </summary>
    public const string v2_recharge_auto_renewal_manage_packs = "v2_recharge_auto_renewal_manage_packs";

    /// <summary>
    /// The deactivate_video_ values put deactivate before video. The two on the lines after them
    /// put video before their action instead, so no single prefix longer than
    /// v2_recharge_auto_renewal_ covers the whole run.
    /// </summary>
    public const string v2_recharge_auto_renewal_deactivate_click = "v2_recharge_auto_renewal_deactivate_click";
    public const string v2_recharge_auto_renewal_deactivate_video_started_playing = "v2_recharge_auto_renewal_deactivate_video_started_playing";
    public const string v2_recharge_auto_renewal_deactivate_video_load_error = "v2_recharge_auto_renewal_deactivate_video_load_error";
    public const string v2_recharge_auto_renewal_deactivate_video_change_language = "v2_recharge_auto_renewal_deactivate_video_change_language";
    public const string v2_recharge_auto_renewal_deactivate_video_active_time = "v2_recharge_auto_renewal_deactivate_video_active_time";
    public const string v2_recharge_auto_renewal_video_dont_deactivate_click = "v2_recharge_auto_renewal_video_dont_deactivate_click";
    public const string v2_recharge_auto_renewal_video_deactivate_click = "v2_recharge_auto_renewal_video_deactivate_click";
    public const string v2_recharge_auto_renewal_deactivate_alert_confirm_click = "v2_recharge_auto_renewal_deactivate_alert_confirm_click";
    /// <summary>
    /// The recorded value here is auto_renewal_deactivate_alert_denied, not the constant's name. It
    /// has no v2_recharge_ prefix and no _click ending, so anything matching stored values has to
    /// use this text, and a v2_recharge_auto_renewal_ prefix match misses it.
    /// </summary>
    public const string v2_recharge_auto_renewal_deactivate_alert_denied_click = "auto_renewal_deactivate_alert_denied";

    /// <summary>
    /// Declared as a non-static class, unlike most nested groups below. Its members are consts,
    /// which C# treats as static, so access is still EventNames.BillPayments.member and no instance
    /// is ever needed.
    /// </summary>
    public class BillPayments
    {
        public const string dashboard_bill = "dashboard_bill"; //UAE bill
        public const string dashboard_nol_bill = "dashboard_nol_bill";
        /// <summary>
        /// icon_bills, dashboard_bill, dashboard_nol_bill and add_new_bill do not start with
        /// bills_. bill_enter_card_details_next starts with bill_ in the singular, so a bills_
        /// prefix match leaves all of these out.
        /// </summary>
        public const string icon_bills = "icon_bills";
        public const string bills_ref_no = "bills_ref_no";
        public const string bills_otp_next = "bills_otp_next";
        public const string bills_review_confirm = "bills_review_confirm";
        public const string bills_enter_amount_intl = "bills_enter_amount_intl";
        public const string bills_amount_select = "bills_amount_select";
        public const string bills_pay_bill = "bills_pay_bill";
        public const string bills_pay_later = "bills_pay_later";
        public const string add_new_bill = "add_new_bill";
        public const string bills_video = "bills_video";
        public const string bills_fetch = "bills_fetch";
        public const string bills_checkamt = "bills_checkamt";
        public const string bills_card_pay = "bills_card_pay";
        /// <summary>
        /// bills_delete is a prefix of bills_delete_yes, so telling the delete request from its
        /// confirmation needs an exact match.
        /// </summary>
        public const string bills_delete = "bills_delete";
        public const string bills_delete_yes = "bills_delete_yes";
        public const string bills_checkstatus = "bills_checkstatus";
        public const string bills_country = "bills_country";
        public const string bills_category = "bills_category";
        public const string bills_biller = "bills_biller";
        public const string bills_screen_open = "bills_screen_open";
        public const string bill_enter_card_details_next = "bill_enter_card_details_next";
    }
    
    /// <summary>
    /// Every value here begins with nol_. Values such as nol_add_new_bill, nol_bills_card_pay,
    /// nol_otp_next, nol_pay_bill and nol_pay_later are therefore distinct from the like-named
    /// BillPayments values, which lack that prefix.
    /// </summary>
    public class NolRecharge
    {
        
        public const string nol_landing_screen_open = "nol_landing_screen_open";
        public const string nol_status_screen_open = "nol_status_screen_open";
        public const string nol_add_new_bill = "nol_add_new_bill";
        public const string nol_bills_card_pay = "nol_bills_card_pay";
        public const string nol_enter_card_details_open = "nol_enter_card_details_open";
        public const string nol_enter_card_details_next = "nol_enter_card_details_next";
        public const string nol_otp_next = "nol_otp_next";
        public const string nol_amount_select_open = "nol_amount_select_open";
        public const string nol_amount_select = "nol_amount_select";
        public const string nol_summary_screen_open = "nol_summary_screen_open";
        public const string nol_pay_bill = "nol_pay_bill";
        public const string nol_pay_later = "nol_pay_later";
        public const string nol_debit_status = "nol_debit_status";

    }

    /// <summary>
    /// The HR values fall into leave-request entry points, tabs, request form fields and payslips.
    /// Note that hr_leaverequest_request without a trailing underscore is also the start of the
    /// three requestleave_ values, so a prefix match for the form fields must include the
    /// underscore.
    /// </summary>
    public class HR
    {
        public const string hr_announcements_notification = "hr_announcements_notification";

        public const string hr_leaverequest_requestleave_profile = "hr_leaverequest_requestleave_profile";
        public const string hr_leaverequest_requestleave_mybalance = "hr_leaverequest_requestleave_mybalance";
        public const string hr_leaverequest_requestleave_history = "hr_leaverequest_requestleave_history";

        public const string hr_leaverequest_mybalancetab = "hr_leaverequest_mybalancetab";
        public const string hr_leaverequest_myhistorytab = "hr_leaverequest_myhistorytab";

        public const string hr_leaverequest_request_type = "hr_leaverequest_request_type";
        public const string hr_leaverequest_request_startdate = "hr_leaverequest_request_startdate";
        public const string hr_leaverequest_request_enddate = "hr_leaverequest_request_enddate";
        public const string hr_leaverequest_request_note = "hr_leaverequest_request_note";
        public const string hr_leaverequest_request_attachment = "hr_leaverequest_request_attachment";
        public const string hr_leaverequest_request_submitrequest = "hr_leaverequest_request_submitrequest";


        /// <summary>
        /// The two getpayslips_ values differ only in their final segment, profile or transactions.
        /// hr_payslips_select_payslip shares only the hr_payslips_ prefix with them.
        /// </summary>
        public const string hr_payslips_getpayslips_profile = "hr_payslips_getpayslips_profile";

        public const string hr_payslips_getpayslips_transactions = "hr_payslips_getpayslips_transactions";
        public const string hr_payslips_select_payslip = "hr_payslips_select_payslip";
    }

    /// <summary>
    /// Member names here are short and reused by ChangeMobileNumber, ChangePassword and
    /// ForgotPassword, while each value carries a flow prefix, so the values stay distinct. For
    /// example, EventNames.AutoUnblock.cvv_submit yields autounblock_security_code_submit and
    /// pin_submit yields autounblock_atmpin_submit, so the value words differ from the member
    /// names.
    /// </summary>
    public static class AutoUnblock
    {
        public const string mobilenumber_submit = "autounblock_mobile_number_submit";
        public const string otp_submit = "autounblock_otp_submit";
        public const string cardnumber_submit = "autounblock_cardnumber_submit";
        public const string cvv_submit = "autounblock_security_code_submit";
        public const string pin_submit = "autounblock_atmpin_submit";
        public const string maximum_attempts_reached = "autounblock_maximum_attempts_reached";
        public const string congratulations = "autounblock_congratulations";
    }

    /// <summary>
    /// Every value here starts with bnpl_. The four deliveryaddress_ values (open, confirm, skip,
    /// back) share bnpl_deliveryaddress_, while the orderdetailsscreen_ pair and
    /// orderconfirmation_open use separate segments.
    /// </summary>
    public static class BNPL
    {
        public const string bnpl_dashboard_banner_clicked = "bnpl_dashboard_banner_clicked";
        public const string bnpl_mobilelist_screen_open = "bnpl_mobilelist_screen_open";
        public const string bnpl_mobilelist_phone_select_click = "bnpl_mobilelist_phone_select_click";
        public const string bnpl_orderdetailsscreen_open = "bnpl_orderdetailsscreen_open";
        public const string bnpl_orderdetailsscreen_pay = "bnpl_orderdetailsscreen_pay";
        public const string bnpl_deliveryaddress_open = "bnpl_deliveryaddress_open";
        public const string bnpl_deliveryaddress_confirm = "bnpl_deliveryaddress_confirm";
        public const string bnpl_deliveryaddress_skip = "bnpl_deliveryaddress_skip";
        public const string bnpl_deliveryaddress_back = "bnpl_deliveryaddress_back";
        public const string bnpl_orderconfirmation_open = "bnpl_orderconfirmation_open";
    }

    /// <summary>
    /// Two prefixes are used: bio_login_ for the three login outcomes and biometric_ for the ask
    /// and deviceowner screens. bio_login is not the start of biometric, so one prefix test cannot
    /// cover the whole class.
    /// </summary>
    public static class Biometrics
    {
        public const string bio_login_fail = "bio_login_fail";
        public const string bio_login_error = "bio_login_error";
        public const string bio_login_success = "bio_login_success";

        public const string biometric_ask_screen_open = "biometric_ask_screen_open";
        public const string biometric_ask_screen_confirm = "biometric_ask_screen_confirm";
        public const string biometric_ask_screen_reject = "biometric_ask_screen_reject";

        public const string biometric_deviceowner_screen_open = "biometric_deviceowner_screen_open";
        public const string biometric_deviceowner_response = "biometric_deviceowner_response";
        public const string biometric_deviceowner_back = "biometric_deviceowner_back";
    }

    /// <summary>
    /// Events for the paid subscription tier. The values mix "quavozo_", "QuavoZo_" and
    /// "Quavozo_" casing exactly as recorded, and each casing is its own event name.
    /// </summary>
    public static class QuavoZo
    {
        /// <summary>
        /// QuavoZo_subscribe_confirm is a prefix of QuavoZo_subscribe_confirm_landing_page under
        /// the same casing, so only exact comparison separates them. QuavoZo_subscribe_landing_page
        /// is a separate value with no confirm_ segment.
        /// </summary>
        public const string quavozo_subscribe_video = "quavozo_subscribe_video";
        public const string quavozo_subscribe_valueprops_screen = "quavozo_subscribe_valueprops_screen";
        public const string QuavoZo_subscribe_confirm = "QuavoZo_subscribe_confirm";
        public const string QuavoZo_subscribe_confirm_landing_page = "QuavoZo_subscribe_confirm_landing_page";
        public const string QuavoZo_subscribe_cancel = "QuavoZo_subscribe_cancel";
        public const string quavozo_landing_next = "quavozo_landing_next";
        public const string quavozo_remind_me_later = "quavozo_remind_me_later";
        public const string QuavoZo_subscribe_landing_page = "QuavoZo_subscribe_landing_page";

        /// <summary>
        /// The video_screen_ values and the enroll_screen and onboarding_screen values share only
        /// quavozo_. Each screen has its own started, active_time or change_lang_video value.
        /// </summary>
        public const string quavozo_video_screen_video_started = "quavozo_video_screen_video_started";
        public const string quavozo_video_screen_active_time = "quavozo_video_screen_active_time";
        public const string quavozo_video_screen_change_lang_video = "quavozo_video_screen_change_lang_video";
        public const string quavozo_enroll_screen_video_started = "quavozo_enroll_screen_video_started";
        public const string quavozo_onboarding_screen_active_time = "quavozo_onboarding_screen_active_time";
        public const string quavozo_onboarding_screen_change_lang_video = "quavozo_onboarding_screen_change_lang_video";

        public const string quavozo_subscription_status = "quavozo_subscription_status";

        /// <summary>
        /// This lower-case value and Quavozo_landing_page_open on the next line differ in their
        /// first letter. A case-sensitive quavozo_landing_page_ match covers only this error value.
        /// </summary>
        public const string quavozo_landing_page_video_load_error = "quavozo_landing_page_video_load_error";
        public const string Quavozo_landing_page_open = "Quavozo_landing_page_open";
        /// <summary>
        /// A separate "_v1" name for the landing page open, recorded apart from
        /// Quavozo_landing_page_open.
        /// </summary>
        public const string Quavozo_landing_page_open_v1 = "Quavozo_landing_page_open_v1";
        public const string Quavozo_landing_page_go_back = "Quavozo_landing_page_go_back";

        /// <summary>
        /// Quavozo_unsubscribe_page_cta_click is a prefix of both its _confirm and _cancel
        /// variants, so the click itself can only be told apart from its outcomes by an exact
        /// match.
        /// </summary>
        public const string Quavozo_unsubscribe_page_open = "Quavozo_unsubscribe_page_open";
        public const string Quavozo_unsubscribe_page_cta_click = "Quavozo_unsubscribe_page_cta_click";
        public const string Quavozo_unsubscribe_page_cta_click_confirm = "Quavozo_unsubscribe_page_cta_click_confirm";
        public const string Quavozo_unsubscribe_page_cta_click_cancel = "Quavozo_unsubscribe_page_cta_click_cancel";
        public const string Quavozo_unsubscribe_page_click_back_button = "Quavozo_unsubscribe_page_click_back_button";

        /// <summary>
        /// These values start with Quavozo_unsubscribe_video_page_. Quavozo_unsubscribe_page_
        /// diverges from that prefix after unsubscribe_, so a match on one page's prefix never
        /// includes the other page's values.
        /// </summary>
        public const string Quavozo_unsubscribe_video_page_open = "Quavozo_unsubscribe_video_page_open";
        public const string Quavozo_unsubscribe_video_page_video_started = "Quavozo_unsubscribe_video_page_video_started";
        public const string Quavozo_unsubscribe_video_page_video_error = "Quavozo_unsubscribe_video_page_video_error";
        public const string Quavozo_unsubscribe_video_page_click_back_button = "Quavozo_unsubscribe_video_page_click_back_button";
        public const string Quavozo_unsubscribe_video_page_click_cta = "Quavozo_unsubscribe_video_page_click_cta";
        public const string Quavozo_unsubscribe_video_page_click_change_language = "Quavozo_unsubscribe_video_page_click_change_language";

        public const string Quavozo_unsubscribe_cancellation_success_page_open = "Quavozo_unsubscribe_cancellation_success_page_open";

        public const string Quavozo_login_video_eligibility_status = "Quavozo_login_video_eligibility_status";
        public const string Quavozo_lucky_draw_winner_page_open = "Quavozo_lucky_draw_winner_page_open";

        #region RENMETIX Pay+ Life Insurance
        /// <summary>
        /// The nominee values split into add_nominee_page_open, new_nominee_added and
        /// updated_nominee, which share only Quavozo_lifeinsurance_. The result and relationship
        /// page values sit beside them.
        /// </summary>
        public const string Quavozo_lifeinsurance_add_nominee_page_open = "Quavozo_lifeinsurance_add_nominee_page_open";
        public const string Quavozo_lifeinsurance_new_nominee_added = "Quavozo_lifeinsurance_new_nominee_added";
        public const string Quavozo_lifeinsurance_updated_nominee = "Quavozo_lifeinsurance_updated_nominee";
        public const string Quavozo_lifeinsurance_result_page_open = "Quavozo_lifeinsurance_result_page_open";
        public const string Quavozo_lifeinsurance_relationship_page_open = "Quavozo_lifeinsurance_relationship_page_open";


        /// <summary>
        /// The nominee_details_ values share Quavozo_lifeinsurance_nominee_details_. The
        /// screen_click_ values each name one button, and some of those buttons have further
        /// outcome values built on them.
        /// </summary>
        public const string Quavozo_lifeinsurance_nominee_details_screen_open = "Quavozo_lifeinsurance_nominee_details_screen_open";
        public const string Quavozo_lifeinsurance_nominee_details_loading_error = "Quavozo_lifeinsurance_nominee_details_loading_error";
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_help_button = "Quavozo_lifeinsurance_nominee_details_screen_click_help_button";
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_download_button = "Quavozo_lifeinsurance_nominee_details_screen_click_download_button";
        /// <summary>
        /// The success, response_error and rendering_error values all extend
        /// ..._click_download_button. A StartsWith test on the plain click value therefore matches
        /// all four download values.
        /// </summary>
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_download_button_success = "Quavozo_lifeinsurance_nominee_details_screen_click_download_button_success";
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_download_button_response_error = "Quavozo_lifeinsurance_nominee_details_screen_click_download_button_response_error";
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_download_button_rendering_error = "Quavozo_lifeinsurance_nominee_details_screen_click_download_button_rendering_error";
        /// <summary>
        /// The share button error value extends the share button click value by _error, so the
        /// click can only be isolated by an exact match.
        /// </summary>
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_share_button = "Quavozo_lifeinsurance_nominee_details_screen_click_share_button";
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_share_button_error = "Quavozo_lifeinsurance_nominee_details_screen_click_share_button_error";
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_update_button = "Quavozo_lifeinsurance_nominee_details_screen_click_update_button";
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_back_button = "Quavozo_lifeinsurance_nominee_details_screen_click_back_button";
        public const string Quavozo_lifeinsurance_nominee_details_screen_click_contact_us_button = "Quavozo_lifeinsurance_nominee_details_screen_click_contact_us_button";


        /// <summary>
        /// This value starts with Quavozo_lifeinsurance_onboarding_screen_. It is distinct from
        /// quavozo_onboarding_screen_active_time above, which differs in casing and lacks the
        /// lifeinsurance_ segment.
        /// </summary>
        public const string Quavozo_lifeinsurance_onboarding_screen_click_life_insurance_cta = "Quavozo_lifeinsurance_onboarding_screen_click_life_insurance_cta";
        #endregion

        #region Country Code Picker Screen
        /// <summary>
        /// The open value splits its words as Country_PickerScreen, while the other three use
        /// CountryPicker_Screen. The longest prefix shared by all four is
        /// QuavoZo_PhoneNumber_Country.
        /// </summary>
        public const string QuavoZo_PhoneNumber_Country_PickerScreen_open = "QuavoZo_PhoneNumber_Country_PickerScreen_open";
        public const string QuavoZo_PhoneNumber_CountryPicker_Screen_loading_error = "QuavoZo_PhoneNumber_CountryPicker_Screen_loading_error";
        public const string QuavoZo_PhoneNumber_CountryPicker_Screen_loading_success = "QuavoZo_PhoneNumber_CountryPicker_Screen_loading_success";
        public const string QuavoZo_PhoneNumber_CountryPicker_Screen_country_selected = "QuavoZo_PhoneNumber_CountryPicker_Screen_country_selected";
        #endregion
    }

    /// <summary>
    /// The member names repeat those in ChangePassword, and each value carries the
    /// change_mobile_number_ prefix. cvv_submit yields change_mobile_number_security_code_submit,
    /// so the value word differs from the member name.
    /// </summary>
    public static class ChangeMobileNumber
    {
        public const string cardnumber_submit = "change_mobile_number_cardnumber_submit";
        public const string cvv_submit = "change_mobile_number_security_code_submit";
        public const string pin_submit = "change_mobile_number_pin_submit";
        public const string congratulations = "change_mobile_number_congratulations";
    }

    /// <summary>
    /// Each value starts with change_password_, which means the top-level change_password value is
    /// a prefix of all four. cvv_submit here yields change_password_security_code_submit.
    /// </summary>
    public static class ChangePassword
    {
        public const string cardnumber_submit = "change_password_cardnumber_submit";
        public const string cvv_submit = "change_password_security_code_submit";
        public const string pin_submit = "change_password_pin_submit";
        public const string congratulations = "change_password_congratulations";
    }

    /// <summary>
    /// Every value here begins with device_binding_. The otp values include submit, resend_submit,
    /// screen_open, verified and invalid, and all five start with device_binding_otp_.
    /// </summary>
    public static class DeviceBinding
    {
        public const string device_binding_otp_submit = "device_binding_otp_submit";
        public const string device_binding_otp_resend_submit = "device_binding_otp_resend_submit";
        public const string device_binding_atmpin_submit = "device_binding_atmpin_submit";
        public const string device_binding_maximum_attempts_reached = "device_binding_maximum_attempts_reached";
        public const string device_binding_forgotatmpin_submit = "device_binding_forgotatmpin_submit";
        public const string device_binding_contact_cs_whatsapp = "device_binding_contact_cs_whatsapp";
        public const string device_binding_securitycode_submit = "device_binding_securitycode_submit";
        /// <summary>
        /// device_Id and Id_ carry a capital I, while device_binding_device_id_check below uses
        /// lower case, so a case-sensitive match on device_id finds only that check value.
        /// </summary>
        public const string device_binding_empty_device_Id = "device_binding_empty_device_Id";
        public const string device_binding_Id_encryption_failed = "device_binding_Id_encryption_failed";
        public const string device_binding_Id_decryption_failed = "device_binding_Id_decryption_failed";
        public const string device_binding_securitycode_screen_open = "device_binding_securitycode_screen_open";
        public const string device_binding_otp_screen_open = "device_binding_otp_screen_open";
        public const string device_binding_device_id_check = "device_binding_device_id_check";
        
        public const string device_binding_firebase_flag_status = "device_binding_firebase_flag_status";
        public const string device_binding_otp_verified = "device_binding_otp_verified";
        public const string device_binding_otp_invalid = "device_binding_otp_invalid";

        public const string device_binding_atmpin_verified = "device_binding_atmpin_verified";

        /// <summary>
        /// The video values share device_binding_video_. device_binding_video_change_language is a
        /// prefix of device_binding_video_change_language_select, so separating the two needs exact
        /// comparison.
        /// </summary>
        public const string device_binding_video_screen_open = "device_binding_video_screen_open";
        public const string device_binding_video_next = "device_binding_video_next";

        public const string device_binding_video_change_language = "device_binding_video_change_language";
        public const string device_binding_video_change_language_select = "device_binding_video_change_language_select";
        public const string device_binding_video_started_playing = "device_binding_video_started_playing";
        public const string device_binding_video_loop_count = "device_binding_video_loop_count";
        public const string device_binding_video_failed_to_load = "device_binding_video_failed_to_load";
        public const string device_binding_video_screen_active_time = "device_binding_video_screen_active_time";
        public const string device_binding_video_screen_backbutton_click = "device_binding_video_screen_backbutton_click";
    }

    public static class DeviceSecurityCheck
    {
        public const string device_security_check = "device_security_check";
    }

    /// <summary>
    /// donate_button_click does not start with donation_, so a donation_ prefix match skips it.
    /// donation_campaign_click and donation_campaigns_screen_open differ by the s after campaign.
    /// </summary>
    public static class Donations
    {
        public const string donation_campaigns_screen_open = "donation_campaigns_screen_open";
        public const string donation_campaign_click = "donation_campaign_click";
        public const string donate_button_click = "donate_button_click";
        public const string donation_popup_confirmation = "donation_popup_confirmation";
        public const string donation_status = "donation_status";
        public const string donation_result_screen_open = "donation_result_screen_open";
    }

    /// <summary>
    /// From EWA_whenloan to EWA_success_next, each suffix after EWA_ also appears after SA_ in
    /// SalaryAdvance. The video suffixes watch, back, replay, switchlanguage and getmoney match
    /// there as well, so the two sets are told apart only by their prefix. dashboard_ewa and
    /// midnavbar_EWA do not start with EWA_.
    /// </summary>
    public static class EWA
    {
        public const string EWA_eligibility = "EWA_eligibility";
        public const string dashboard_ewa = "dashboard_ewa";
        /// <summary>
        /// midnavbar_EWA and bottomnavbar_EWA place EWA at the end, so an EWA_ prefix match misses
        /// both. midnavbar also differs from the middlenav_ values in QuickActions.
        /// </summary>
        public const string midnavbar_EWA = "midnavbar_EWA";
        public const string bottomnavbar_EWA = "bottomnavbar_EWA";

        public const string EWA_whenloan = "EWA_whenloan";
        public const string EWA_getmoney = "EWA_getmoney";
        public const string EWA_tapamount = "EWA_tapamount";
        public const string EWA_selectamount = "EWA_selectamount";
        public const string EWA_getadvance = "EWA_getadvance";
        public const string EWA_OTP_next = "EWA_OTP_next";
        public const string EWA_success = "EWA_success";
        public const string EWA_success_sendmoneyhome = "EWA_success_sendmoneyhome";
        public const string EWA_success_checkbalance = "EWA_success_checkbalance";
        public const string EWA_audio = "EWA_audio";
        public const string EWA_TC = "EWA_TC";
        public const string EWA_LabourCardStatus = "EWA_LabourCardStatus";
        public const string EWA_SendMoneyCashback = "EWA_SendMoneyCashback";
        public const string EWA_success_next = "EWA_success_next";

        public const string EWA_video_watch = "EWA_video_watch";
        public const string EWA_video_back = "EWA_video_back";
        public const string EWA_video_replay = "EWA_video_replay";
        public const string EWA_video_switchlanguage = "EWA_video_switchlanguage";
        public const string EWA_video_getmoney = "EWA_video_getmoney";
    }

    public static class ExpiringCardRenewal
    {
        //expiring card
        public const string Expiry_dashboard_card = "Expiry_dashboard_card";
        /// <summary>
        /// Expiry_dashboard_card, on the line above, is a prefix of this value, so the two cannot
        /// be separated by a StartsWith test.
        /// </summary>
        public const string Expiry_dashboard_card_click = "Expiry_dashboard_card_click";
        public const string Expiry_card_status_screen_open = "Expiry_card_status_screen_open";
        /// <summary>
        /// This value is identical to the top-level Expiry_card_status_screen_CTA_click. Either
        /// constant yields the same string, and the two cannot be distinguished by value.
        /// </summary>
        public const string Expiry_card_status_screen_CTA_click = "Expiry_card_status_screen_CTA_click";
    }

    /// <summary>
    /// Member names match those in AutoUnblock, and each value starts with forgot_. create_password
    /// yields forgot_create_password, which differs from the top-level create_password_ values.
    /// </summary>
    public static class ForgotPassword
    {
        public const string cardnumber_submit = "forgot_cardnumber_submit";
        public const string mobilenumber_submit = "forgot_mobile_number_submit";
        public const string otp_submit = "forgot_otp_submit";
        public const string cvv_submit = "forgot_security_code_submit";
        public const string pin_submit = "forgot_atmpin_submit";
        public const string maximum_attempts_reached = "forgot_maximum_attempts_reached";
        public const string create_password = "forgot_create_password";
        public const string congratulations = "forgot_congratulations";

        /// <summary>
        /// These five values start with create_password_, not forgot_, so a forgot_ prefix match
        /// excludes them. They share that prefix with create_password_screen_open and its
        /// neighbours at the top level.
        /// </summary>
        public const string create_password_tooltip_closed = "create_password_tooltip_closed";
        /// <summary>
        /// The timer and button values both begin with create_password_tooltip_opened_by_.
        /// create_password_tooltip_closed shares only create_password_tooltip_.
        /// </summary>
        public const string create_password_tooltip_opened_by_timer = "create_password_tooltip_opened_by_timer";
        public const string create_password_tooltip_opened_by_button = "create_password_tooltip_opened_by_button";
        public const string create_password_pointer_shown = "create_password_pointer_shown";
        public const string create_password_guidance_enabled ="create_password_guidance_enabled";
    }

    /// <summary>
    /// These three values share v2_transfer_gw_. They also fall under any v2_transfer_ prefix match
    /// aimed at the top-level transfer values.
    /// </summary>
    public static class GuidedWalkthrough
    {
        public const string v2_transfer_gw_banner = "v2_transfer_gw_banner";
        public const string v2_transfer_gw_cancel = "v2_transfer_gw_cancel";
        public const string v2_transfer_gw_seen = "v2_transfer_gw_seen";
    }

    /// <summary>
    /// Every value in this class except the last but one below starts with unemployment_ins_. The
    /// payment option values use the segment paymentoptn_ with that exact spelling.
    /// </summary>
    public static class ILOE
    {
        public const string unemployment_ins_card_click = "unemployment_ins_card_click";
        public const string unemployment_ins_screen_open = "unemployment_ins_screen_open";
        public const string unemployment_ins_paymentoptn_screen_open = "unemployment_ins_paymentoptn_screen_open";
        public const string unemployment_ins_paymentoptn_selected = "unemployment_ins_paymentoptn_selected";
        public const string unemployment_ins_tnc_screen_open = "unemployment_ins_tnc_screen_open";
        public const string unemployment_ins_summary_screen_open = "unemployment_ins_summary_screen_open";
        public const string unemployment_ins_pay_click = "unemployment_ins_pay_click";
        public const string unemployment_ins_success_screen_open = "unemployment_ins_success_screen_open";
        public const string unemployment_ins_gotodashboard_click = "unemployment_ins_gotodashboard_click";
        public const string unemployment_ins_changelanguage_click = "unemployment_ins_changelanguage_click";
        public const string unemployment_ins_policydetailsscreen_open = "unemployment_ins_policydetailsscreen_open";
        public const string unemployment_ins_getmyinsurance_click = "unemployment_ins_getmyinsurance_click";
        public const string unemployment_ins_video_started = "unemployment_ins_video_started";
        public const string unemployment_ins_add_emirates_id = "unemployment_ins_add_emirates_id";

        /// <summary>
        /// The toggle values differ only in on or off. unemployment_ins_renew_now_click is not a
        /// prefix of the renew_now_ payment values, which continue with confirm_ or decline_
        /// instead of click.
        /// </summary>
        public const string unemployment_ins_toggle_on = "unemployment_ins_toggle_on";
        public const string unemployment_ins_toggle_off = "unemployment_ins_toggle_off";
        public const string unemployment_ins_renew_now_click = "unemployment_ins_renew_now_click";
        /// <summary>
        /// This value starts with a capital U, so a case-sensitive unemployment_ins_ prefix match
        /// misses it.
        /// </summary>
        public const string Unemployment_ins_subscribe_now_click = "Unemployment_ins_subscribe_now_click";

        public const string unemployment_ins_renew_now_confirm_payment = "unemployment_ins_renew_now_confirm_payment";
        public const string unemployment_ins_renew_now_decline_payment = "unemployment_ins_renew_now_decline_payment";
        /// <summary>
        /// The two renew_processing_ values share unemployment_ins_renew_processing_ and differ
        /// only in screen_open or status.
        /// </summary>
        public const string unemployment_ins_renew_processing_screen_open = "unemployment_ins_renew_processing_screen_open";
        public const string unemployment_ins_renew_processing_status = "unemployment_ins_renew_processing_status";
        public const string unemployment_ins_pay_now_confirm = "unemployment_ins_pay_now_confirm";
    }

    /// <summary>
    /// The two rating values differ only in their final word, submit or cancel.
    /// </summary>
    public static class InAppRating
    {
        public const string rating_submit = "rating_submit";
        public const string rating_cancel = "rating_cancel";
    }

    /// <summary>
    /// login_video_start is a prefix of login_video_start_play, so these two need exact comparison
    /// to be told apart.
    /// </summary>
    public static class LoginVideo
    {
        public const string login_video_min_watch = "login_video_min_watch";
        public const string login_video_end = "login_video_end";
        public const string login_video_error = "login_video_error";
        public const string login_video_cta = "login_video_cta";
        public const string login_video_timeout = "login_video_timeout";
        public const string login_video_eligible = "login_video_eligible";
        public const string login_video_start = "login_video_start";
        public const string login_video_start_play = "login_video_start_play";
    }

    /// <summary>
    /// The first four members use PascalCase names whose values are lower case with underscores.
    /// TransferVideoComplete yields transfer_video_completed, and TransferVideoPlay50Sec yields
    /// transfer_video_play_50s, so TransferVideoPlay's value is a prefix of the latter.
    /// </summary>
    public static class MoneyTransfer
    {
        public const string TransferVideoPlay = "transfer_video_play";
        public const string TransferVideoPause = "transfer_video_pause";
        public const string TransferVideoComplete = "transfer_video_completed";
        public const string TransferVideoPlay50Sec = "transfer_video_play_50s";

        /// <summary>
        /// Six values share beneficiary_video_ and differ in their final time mark.
        /// beneficiary_video_1s is not a prefix of beneficiary_video_10s, because 1s and 10s
        /// diverge at the second character.
        /// </summary>
        public const string beneficiary_video_1s = "beneficiary_video_1s";
        public const string beneficiary_video_5s = "beneficiary_video_5s";
        public const string beneficiary_video_10s = "beneficiary_video_10s";
        public const string beneficiary_video_30s = "beneficiary_video_30s";
        public const string beneficiary_video_45s = "beneficiary_video_45s";
        public const string beneficiary_video_1min = "beneficiary_video_1min";

        public const string v2_transfer_country_removal_option = "v2_transfer_country_removal_option";
        public const string v2_transfer_country_removal_selection = "v2_transfer_country_removal_selection";
        public const string v2_transfer_ifsc_selection = "v2_transfer_ifsc_selection";
        public const string v2_transfer_bank_selection = "v2_transfer_bank_selection";
        public const string v2_benef_addition_time = "v2_benef_addition_time";
        public const string transfer_repeat_dashboard = "transfer_repeat_dashboard";
        /// <summary>
        /// mt_validate_transfer_errors and mt_live_rates_failed start with mt_, not v3_mt_, so a
        /// v3_mt_ prefix match leaves them out.
        /// </summary>
        public const string mt_validate_transfer_errors = "mt_validate_transfer_errors";
        public const string mt_live_rates_failed = "mt_live_rates_failed";
        public const string v2_transfer_screen_open = "v2_transfer_screen_open";
        public const string dashboard_progress = "dashboard_progress";
        public const string transfer_make_transfer_alternate = "transfer_make_transfer_alternate";
        public const string v2_transfer_otp_next = "v2_transfer_otp_next";
        public const string v2_transfer_benef_add_acc_no = "v2_transfer_benef_add_acc_no";

        /// <summary>
        /// The v3_mt_ values include v3_mt_Experiment with a capital E, and that casing is part of
        /// its value. The video values share v3_mt_video_.
        /// </summary>
        public const string v3_mt_screen_scroll = "v3_mt_screen_scroll";
        public const string v3_mt_screen_load = "v3_mt_screen_load";
        public const string v3_mt_continue_button_submit = "v3_mt_continue_button_submit";
        public const string v3_mt_list_item_selected = "v3_mt_list_item_selected";
        public const string v3_mt_searched = "v3_mt_searched";
        public const string v3_mt_banner_click = "v3_mt_banner_click";
        public const string v3_mt_Experiment = "v3_mt_Experiment";
        public const string v3_mt_video_start = "v3_mt_video_start";
        public const string v3_mt_video_watch = "v3_mt_video_watch";
        public const string v3_mt_video_timeout = "v3_mt_video_timeout";
        public const string v3_mt_video_error = "v3_mt_video_error";
        public const string v3_mt_video_cta = "v3_mt_video_cta";
        public const string v3_mt_video_cancel = "v3_mt_video_cancel";
        /// <summary>
        /// v3_mt_gif_load is a prefix of v3_mt_gif_load_failed, so the load and its failure can
        /// only be told apart by an exact match.
        /// </summary>
        public const string v3_mt_gif_load = "v3_mt_gif_load";
        public const string v3_mt_gif_reward_next = "v3_mt_gif_reward_next";
        public const string v3_mt_gif_load_failed = "v3_mt_gif_load_failed";

        /// <summary>
        /// Nested two levels deep, these values are reached as
        /// EventNames.MoneyTransfer.BankSearch.member. transfer_select_bank is a prefix of
        /// transfer_select_bank_type, and transfer_select_branch is a prefix of
        /// transfer_select_branch_type.
        /// </summary>
        public static class BankSearch
        {
            public const string transfer_select_bank = "transfer_select_bank";
            public const string transfer_select_bank_type = "transfer_select_bank_type";
            public const string transfer_select_branch = "transfer_select_branch";
            public const string transfer_select_branch_type = "transfer_select_branch_type";
        }

        /// <summary>
        /// These values start with v3_mt_stories_, so a v3_mt_ prefix match on MoneyTransfer's
        /// values also picks them up. v3_mt_stories_help is not a prefix of v3_mt_stories_gw_help.
        /// </summary>
        public static class Stories
        {
            public const string v3_mt_stories_eligibility = "v3_mt_stories_eligibility";
            public const string v3_mt_stories_gw_help = "v3_mt_stories_gw_help";
            public const string v3_mt_stories_help = "v3_mt_stories_help";
        }

    }

    /// <summary>
    /// All four values start with otp_. autoread and autofill differ after otp_auto, and
    /// otp_manualfill is separate from both.
    /// </summary>
    public static class OTP
    {
        public const string otp_received = "otp_received";
        public const string otp_autoread = "otp_autoread";
        public const string otp_autofill = "otp_autofill";
        public const string otp_manualfill = "otp_manualfill";
    }

    /// <summary>
    /// Six values each start with signup_ and end with _next. signup_lang_cont at the top level
    /// shares the signup_ prefix, while the v2_signup_ values do not.
    /// </summary>
    public static class Onboarding
    {
        public const string signup_seeyouratmpin_next = "signup_seeyouratmpin_next";
        public const string signup_keepaccountsafe_next = "signup_keepaccountsafe_next";
        public const string signup_firstfree_next = "signup_firstfree_next";
        public const string signup_avoidfees_next = "signup_avoidfees_next";
        public const string signup_smsalerts_next = "signup_smsalerts_next";
        public const string signup_withoutcash_next = "signup_withoutcash_next";
    }

    /// <summary>
    /// The four values here repeat the watch, back, replay and switchlanguage video suffixes used
    /// in EWA and SalaryAdvance, with the Password_ prefix in its capitalised form.
    /// </summary>
    public static class Password
    {
        public const string Password_video_watch = "Password_video_watch";
        public const string Password_video_back = "Password_video_back";
        public const string Password_video_replay = "Password_video_replay";
        public const string Password_video_switchlanguage = "Password_video_switchlanguage";
    }

    /// <summary>
    /// The three values share middlenav_. showmore_click and showless_click differ only in more or
    /// less.
    /// </summary>
    public static class QuickActions
    {
        public const string middlenav_item_click = "middlenav_item_click";
        public const string middlenav_showmore_click = "middlenav_showmore_click";
        public const string middlenav_showless_click = "middlenav_showless_click";
    }

    /// <summary>
    /// The PascalCase members yield lower-case values. ReferralVideoComplete gives
    /// referral_video_completed, and ReferralVideoStop gives referral_video_stop. The six time-mark
    /// values share referral_video_, as do the play, pause and stop values.
    /// </summary>
    public static class ReferralProgram
    {
        public const string ReferralVideoPlay = "referral_video_play";
        public const string ReferralVideoPause = "referral_video_pause";
        public const string ReferralVideoStop = "referral_video_stop";
        public const string ReferralVideoComplete = "referral_video_completed";
        public const string referral_video_1s = "referral_video_1s";
        public const string referral_video_5s = "referral_video_5s";
        public const string referral_video_10s = "referral_video_10s";
        public const string referral_video_30s = "referral_video_30s";
        public const string referral_video_45s = "referral_video_45s";
        public const string referral_video_1min = "referral_video_1min";
    }

    public static class ResetPassword
    {
        public const string congratulations = "reset_password_congratulations";
    }

    /// <summary>
    /// dashboard_loan and navbar_loan do not carry the SA_ prefix the rest of this class uses, so
    /// an SA_ match leaves them out.
    /// </summary>
    public static class SalaryAdvance
    {
        public const string dashboard_loan = "dashboard_loan";
        public const string navbar_loan = "navbar_loan";
        public const string SA_eligibility = "SA_eligibility";
        public const string SA_whenloan = "SA_whenloan";
        public const string SA_getmoney = "SA_getmoney";
        public const string SA_tapamount = "SA_tapamount";
        public const string SA_selectamount = "SA_selectamount";
        public const string SA_getadvance = "SA_getadvance";
        public const string SA_OTP_next = "SA_OTP_next";
        public const string SA_success = "SA_success";
        public const string SA_success_sendmoneyhome = "SA_success_sendmoneyhome";
        public const string SA_success_checkbalance = "SA_success_checkbalance";
        public const string SA_audio = "SA_audio";
        public const string SA_TC = "SA_TC";
        public const string SA_LabourCardStatus = "SA_LabourCardStatus";
        /// <summary>
        /// Yes_OnlinePurchases here has exactly the same text as the member of that name in
        /// SpendPolicies. Either constant yields the same string, so the two cannot be told apart
        /// by value.
        /// </summary>
        public const string Yes_OnlinePurchases = "Yes_OnlinePurchases";
        public const string SA_SendMoneyCashback = "SA_SendMoneyCashback";
        public const string SA_success_next = "SA_success_next";
        
        public const string SA_video_watch = "SA_video_watch";
        public const string SA_video_back = "SA_video_back";
        public const string SA_video_replay = "SA_video_replay";
        public const string SA_video_switchlanguage = "SA_video_switchlanguage";
        public const string SA_video_getmoney = "SA_video_getmoney";
        
        /// <summary>
        /// SA_TC above is a prefix of SA_TC_Accept, so the two need an exact match to be separated.
        /// SA_KFS_Accept and SA_AECB_Allow share only SA_.
        /// </summary>
        public const string SA_TC_Accept = "SA_TC_Accept";
        public const string SA_KFS_Accept = "SA_KFS_Accept";
        public const string SA_AECB_Allow = "SA_AECB_Allow";
        public const string SA_screen_open = "SA_screen_open";

        /// <summary>
        /// SA_videolang_select does not start with SA_video_, and SA_VideoConf has a capital V. A
        /// case-sensitive SA_video_ prefix match therefore finds neither of them.
        /// </summary>
        public const string SA_videolang_select = "SA_videolang_select";

        public const string SA_VideoConf = "SA_VideoConf";

    }

    public static class SecurityAlertsSubscription
    {
        //Security Alert Subscription Summary screen
        public const string security_alerts_screen_open = "security_alerts_screen_open";
        /// <summary>
        /// These values use security_alert_ in the singular, while the screen-open value above uses
        /// security_alerts_, so no single prefix longer than security_alert covers all three.
        /// </summary>
        public const string security_alert_subscribe_click = "security_alert_subscribe_click";
        public const string security_alert_popup_confirm = "security_alert_popup_confirm";

        /// <summary>
        /// The screen active time and video start values each split into signup_ and dashboard_
        /// variants under security_sms_. They also share that prefix with the awareness values
        /// below and with v2_security_sms_notnow only by containing it later in the string.
        /// </summary>
        public const string security_sms_signup_screenactivetime = "security_sms_signup_screenactivetime";
        public const string security_sms_dashboard_screenactivetime = "security_sms_dashboard_screenactivetime";
        public const string security_sms_signup_video_start = "security_sms_signup_video_start";
        public const string security_sms_dashboard_video_start = "security_sms_dashboard_video_start";
    }

    /// <summary>
    /// Every value starts with security_sms_awareness_. security_sms_awareness_subscribe is a
    /// prefix of its _confirm and _success variants, and security_sms_awareness_screenopen writes
    /// screenopen as one word.
    /// </summary>
    public static class SecuritySmsSubscriptionAwareness
    {
        public const string security_sms_awareness_screenopen = "security_sms_awareness_screenopen";
        public const string security_sms_awareness_video_start = "security_sms_awareness_video_start";
        public const string security_sms_awareness_subscribe = "security_sms_awareness_subscribe";
        public const string security_sms_awareness_subscribe_confirm = "security_sms_awareness_subscribe_confirm";
        public const string security_sms_awareness_subscribe_success = "security_sms_awareness_subscribe_success";
        public const string security_sms_awareness_success_done = "security_sms_awareness_success_done";
        public const string security_sms_awareness_notnow = "security_sms_awareness_notnow";
        public const string security_sms_awareness_skip = "security_sms_awareness_skip";
        public const string security_sms_awareness_video_duration = "security_sms_awareness_video_duration";
        public const string security_sms_awareness_video_change_language = "security_sms_awareness_video_change_language";
        public const string security_sms_awareness_video_error = "security_sms_awareness_video_error";
        public const string security_sms_awareness_video_loop_count = "security_sms_awareness_video_loop_count";
    }


    /// <summary>
    /// Every value here starts with salary_alert_migration_. That is a different prefix from the
    /// class name's words, so a search by the class's wording finds none of these values.
    /// </summary>
    public static class SecuritySmsSubscriptionMigration
    {
        public const string salary_alert_migration_video_screenopen = "salary_alert_migration_video_screenopen";
        public const string salary_alert_migration_subscribe = "salary_alert_migration_subscribe";
        public const string salary_alert_migration_subscribe_confirm = "salary_alert_migration_subscribe_confirm";
        public const string salary_alert_migration_subscribe_success = "salary_alert_migration_subscribe_success";
        public const string salary_alert_migration_skip = "salary_alert_migration_skip";
        public const string salary_alert_migration_cancel = "salary_alert_migration_cancel";
        public const string salary_alert_migration_error = "salary_alert_migration_error";
        public const string salary_alert_migration_video_watch = "salary_alert_migration_video_watch";
    }

    /// <summary>
    /// The two values differ only in their first word, No or Yes. Yes_OnlinePurchases has the same
    /// text as the member in SalaryAdvance.
    /// </summary>
    public static class SpendPolicies
    {
        public const string No_OnlinePurchases = "No_OnlinePurchases";
        public const string Yes_OnlinePurchases = "Yes_OnlinePurchases";
    }

    /// <summary>
    /// The two values differ in a single letter after record_m, r or t, so an exact comparison is
    /// needed to tell them apart.
    /// </summary>
    public static class UXCam
    {
        public const string uxcam_record_mr_ind_session = "uxcam_record_mr_ind_session";
        public const string uxcam_record_mt_ind_session = "uxcam_record_mt_ind_session";
    }

    public static class WesternUnion
    {
        public const string western_union_screen_open = "western_union_screen_open";
        public const string western_union_next_submit = "western_union_next_submit";
        public const string western_union_screen_errors = "western_union_screen_errors";
    }
}
