namespace BelteZo.Droid {
	
	
	public partial class Resource {
		
		public partial class Drawable {
			
			public const int abc_ab_share_pack_mtrl_alpha = 2131230762;
			
			public const int abc_action_bar_item_background_material = 2131230763;
			
			public const int abc_btn_borderless_material = 2131230764;
			
			public const int abc_btn_check_material = 2131230765;
			
			public const int abc_btn_check_material_anim = 2131230766;
			
			public const int abc_btn_check_to_on_mtrl_000 = 2131230767;
			
			public const int abc_btn_check_to_on_mtrl_015 = 2131230768;
			
			public const int abc_btn_colored_material = 2131230769;
			
			public const int abc_btn_default_mtrl_shape = 2131230770;
			
			public const int abc_btn_radio_material = 2131230771;
			
			public const int abc_btn_radio_material_anim = 2131230772;
			
			public const int abc_btn_radio_to_on_mtrl_000 = 2131230773;
			
			public const int abc_btn_radio_to_on_mtrl_015 = 2131230774;
			
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131230775;
			
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131230776;
			
			public const int abc_cab_background_internal_bg = 2131230777;
			
			public const int abc_cab_background_top_material = 2131230778;
			
			public const int abc_cab_background_top_mtrl_alpha = 2131230779;
			
			public const int abc_control_background_material = 2131230780;
			
			public const int abc_dialog_material_background = 2131230781;
			
			public const int abc_edit_text_material = 2131230782;
			
			public const int abc_ic_ab_back_material = 2131230783;
			
			public const int abc_ic_arrow_drop_right_black_24dp = 2131230784;
			
			public const int abc_ic_clear_material = 2131230785;
			
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131230786;
			
			public const int abc_ic_go_search_api_material = 2131230787;
			
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131230788;
			
			public const int abc_ic_menu_cut_mtrl_alpha = 2131230789;
			
			public const int abc_ic_menu_overflow_material = 2131230790;
			
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131230791;
			
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131230792;
			
			public const int abc_ic_menu_share_mtrl_alpha = 2131230793;
			
			public const int abc_ic_search_api_material = 2131230794;
			
			public const int abc_ic_voice_search_api_material = 2131230795;
			
			public const int abc_item_background_holo_dark = 2131230796;
			
			public const int abc_item_background_holo_light = 2131230797;
			
			public const int abc_list_divider_material = 2131230798;
			
			public const int abc_list_divider_mtrl_alpha = 2131230799;
			
			public const int abc_list_focused_holo = 2131230800;
			
			public const int abc_list_longpressed_holo = 2131230801;
			
			public const int abc_list_pressed_holo_dark = 2131230802;
			
			public const int abc_list_pressed_holo_light = 2131230803;
			
			public const int abc_list_selector_background_transition_holo_dark = 2131230804;
			
			public const int abc_list_selector_background_transition_holo_light = 2131230805;
			
			public const int abc_list_selector_disabled_holo_dark = 2131230806;
			
			public const int abc_list_selector_disabled_holo_light = 2131230807;
			
			public const int abc_list_selector_holo_dark = 2131230808;
			
			public const int abc_list_selector_holo_light = 2131230809;
			
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131230810;
			
			public const int abc_popup_background_mtrl_mult = 2131230811;
			
			public const int abc_ratingbar_indicator_material = 2131230812;
			
			public const int abc_ratingbar_material = 2131230813;
			
			public const int abc_ratingbar_small_material = 2131230814;
			
			public const int abc_scrubber_control_off_mtrl_alpha = 2131230815;
			
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131230816;
			
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131230817;
			
			public const int abc_scrubber_primary_mtrl_alpha = 2131230818;
			
			public const int abc_scrubber_track_mtrl_alpha = 2131230819;
			
			public const int abc_seekbar_thumb_material = 2131230820;
			
			public const int abc_seekbar_tick_mark_material = 2131230821;
			
			public const int abc_seekbar_track_material = 2131230822;
			
			public const int abc_spinner_mtrl_am_alpha = 2131230823;
			
			public const int abc_spinner_textfield_background_material = 2131230824;
			
			public const int abc_star_black_48dp = 2131230825;
			
			public const int abc_star_half_black_48dp = 2131230826;
			
			public const int abc_switch_thumb_material = 2131230827;
			
			public const int abc_switch_track_mtrl_alpha = 2131230828;
			
			public const int abc_tab_indicator_material = 2131230829;
			
			public const int abc_tab_indicator_mtrl_alpha = 2131230830;
			
			public const int abc_textfield_activated_mtrl_alpha = 2131230835;
			
			public const int abc_textfield_default_mtrl_alpha = 2131230836;
			
			public const int abc_textfield_search_activated_mtrl_alpha = 2131230837;
			
			public const int abc_textfield_search_default_mtrl_alpha = 2131230838;
			
			public const int abc_textfield_search_material = 2131230839;
			
			public const int abc_text_cursor_material = 2131230831;
			
			public const int abc_text_select_handle_left_mtrl = 2131230832;
			
			public const int abc_text_select_handle_middle_mtrl = 2131230833;
			
			public const int abc_text_select_handle_right_mtrl = 2131230834;
			
			public const int abc_vector_test = 2131230840;
			
			public const int active_circle = 2131230841;
			
			public const int add_security_questions = 2131230842;
			
			public const int AlAnsari = 2131230843;
			
			public const int alert_moneytransfer = 2131230844;
			
			public const int AlFardan = 2131230845;
			
			public const int ALRostamani = 2131230846;
			
			public const int appunblock_maxattempts = 2131230847;
			
			public const int arrow_down = 2131230848;
			
			public const int arrow_left_white = 2131230849;
			
			public const int arrow_right = 2131230850;
			
			public const int arrow_right_big = 2131230851;
			
			public const int arrow_right_gray = 2131230852;
			
			public const int arrow_right_grey = 2131230853;
			
			public const int arrow_right_white = 2131230854;
			
			public const int arrow_up = 2131230855;
			
			public const int atm = 2131230856;
			
			public const int atmpin_dontshow = 2131230859;
			
			public const int atm_pin = 2131230857;
			
			public const int atm_withdrawal = 2131230858;
			
			public const int avd_hide_password = 2131230860;
			
			public const int avd_show_password = 2131230861;
			
			public const int awok = 2131230862;
			
			public const int back = 2131230863;
			
			public const int background_already_subscribed = 2131230864;
			
			public const int background_bottomsheet = 2131230865;
			
			public const int background_cell_numberedinstructions_number = 2131230866;
			
			public const int background_cell_transferstatus = 2131230867;
			
			public const int background_freetransferexpiry = 2131230870;
			
			public const int background_freetransfer_main = 2131230868;
			
			public const int background_freetransfer_videolink = 2131230869;
			
			public const int background_goldincentives = 2131230871;
			
			public const int background_goldticket = 2131230872;
			
			public const int background_idrequirement_icon = 2131230873;
			
			public const int background_loyaltyprogram_step_active = 2131230874;
			
			public const int background_loyaltyprogram_step_inactive = 2131230875;
			
			public const int background_moneytransfer_selectedlanguage = 2131230876;
			
			public const int background_moneytransfer_unselectedlanguage = 2131230877;
			
			public const int background_mt_goldticket = 2131230878;
			
			public const int background_referralprogram_dashboardcard = 2131230879;
			
			public const int background_salaryadvance_input_amount = 2131230880;
			
			public const int background_salaryadvance_input_amount_error = 2131230881;
			
			public const int background_salaryadvance_summary_info = 2131230882;
			
			public const int background_search_box = 2131230883;
			
			public const int background_sendnow = 2131230884;
			
			public const int background_sendnow_disabled = 2131230885;
			
			public const int background_video_controller = 2131230886;
			
			public const int background_video_controller_cta_primary = 2131230887;
			
			public const int background_video_controller_cta_secondary = 2131230888;
			
			public const int balance_lock = 2131230889;
			
			public const int bank = 2131230890;
			
			public const int BankAlfalah = 2131230891;
			
			public const int BankCargills = 2131230892;
			
			public const int BankCebuanaLhuillier = 2131230893;
			
			public const int BankPrabhu = 2131230894;
			
			public const int banner_referralprogram = 2131230895;
			
			public const int beneficiaries_empty = 2131230896;
			
			public const int beneficiary_add = 2131230897;
			
			public const int beneficiary_family = 2131230898;
			
			public const int beneficiary_myself = 2131230899;
			
			public const int bg_layout_rounded_with_border = 2131230900;
			
			public const int BillInProcess = 2131230902;
			
			public const int BillPaid = 2131230903;
			
			public const int billpayments_card_flags = 2131230904;
			
			public const int billpayments_card_man = 2131230905;
			
			public const int billpayments_checkamount = 2131230906;
			
			public const int billstatus_nobill = 2131230907;
			
			public const int bill_payment_failed = 2131230901;
			
			public const int biometric_login_device_confirmation = 2131230908;
			
			public const int biometric_login_face_id = 2131230909;
			
			public const int biometric_login_fingerprint = 2131230910;
			
			public const int black_card = 2131230911;
			
			public const int Black_CardNumber = 2131230913;
			
			public const int black_card_highlighted_number = 2131230912;
			
			public const int Black_SecurityCode_V1 = 2131230914;
			
			public const int Black_SecurityCode_V2 = 2131230915;
			
			public const int block_card_tip_number_background = 2131230916;
			
			public const int block_unblock = 2131230917;
			
			public const int blue_card = 2131230918;
			
			public const int Blue_CardNumber = 2131230920;
			
			public const int blue_card_highlighted_number = 2131230919;
			
			public const int Blue_SecurityCode = 2131230921;
			
			public const int bnpl_greentick = 2131230922;
			
			public const int bnpl_info = 2131230923;
			
			public const int bottomborder = 2131230924;
			
			public const int btn_checkbox_checked_mtrl = 2131230925;
			
			public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131230926;
			
			public const int btn_checkbox_unchecked_mtrl = 2131230927;
			
			public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131230928;
			
			public const int btn_radio_off_mtrl = 2131230929;
			
			public const int btn_radio_off_to_on_mtrl_animation = 2131230930;
			
			public const int btn_radio_on_mtrl = 2131230931;
			
			public const int btn_radio_on_to_off_mtrl_animation = 2131230932;
			
			public const int button_shadow_rounded = 2131230933;
			
			public const int button_transparent_with_greyborder = 2131230934;
			
			public const int quavozo_alert_icon = 2131230942;
			
			public const int quavozo_enrolment_successfull = 2131230943;
			
			public const int quavozo_greentick = 2131230944;
			
			public const int quavozo_help_border = 2131230945;
			
			public const int quavozo_logo = 2131230946;
			
			public const int quavozo_luckdraw_gradient_background = 2131230947;
			
			public const int quavozo_luckdraw_Icon_background = 2131230948;
			
			public const int quavozo_manage_subs_card = 2131230949;
			
			public const int quavozo_manage_subs_card_status_button = 2131230950;
			
			public const int quavozo_ob_footer_gradient = 2131230951;
			
			public const int quavoZo_ob_luckyDrawcard_gradient = 2131230952;
			
			public const int DraraRixTransferLogo = 2131230953;
			
			public const int drararix_veltalix = 2131230941;
			
			public const int c3seekbar = 2131230954;
			
			public const int c3seekbar_background = 2131230955;
			
			public const int c3seekbar_progress = 2131230956;
			
			public const int c3seekbar_thumb = 2131230957;
			
			public const int c3toc3_cards = 2131230958;
			
			public const int c3toc3_dashboard_image = 2131230959;
			
			public const int c3toc3_no_beneficiaries = 2131230960;
			
			public const int c3toc3_succsesful_transfer = 2131230961;
			
			public const int c3toc3_transferOnTheWay = 2131230962;
			
			public const int c3toc3_type = 2131230963;
			
			public const int c3_colored_button = 2131230935;
			
			public const int c3_colored_button_disabled = 2131230936;
			
			public const int c3_colored_button_text = 2131230937;
			
			public const int quavozo_card_top_image = 2131230938;
			
			public const int c3_transfer = 2131230939;
			
			public const int c3_white_button = 2131230940;
			
			public const int camera_actionbar_background = 2131230964;
			
			public const int camera_button = 2131230965;
			
			public const int camera_frame_border = 2131230966;
			
			public const int camera_frame_selfie_border = 2131230967;
			
			public const int CancelButton = 2131230968;
			
			public const int CardActivation_CardExpiry = 2131230971;
			
			public const int cardservicesfees_divideritemdecoration = 2131230975;
			
			public const int cards_blocked = 2131230972;
			
			public const int cards_reporting = 2131230973;
			
			public const int cards_requesting = 2131230974;
			
			public const int card_servicefee_header_background = 2131230969;
			
			public const int card_view_cell = 2131230970;
			
			public const int cash = 2131230976;
			
			public const int cashback = 2131230977;
			
			public const int change_language = 2131230978;
			
			public const int check = 2131230979;
			
			public const int checking = 2131230982;
			
			public const int checking_beneficiary_info = 2131230983;
			
			public const int check_balance = 2131230980;
			
			public const int check_eid = 2131230981;
			
			public const int chevron_right_blue = 2131230984;
			
			public const int circlepage_indicator = 2131230987;
			
			public const int circlepage_indicator_selected = 2131230988;
			
			public const int circle_shape = 2131230985;
			
			public const int circle_white_noborder = 2131230986;
			
			public const int circular_progress_bar = 2131230989;
			
			public const int clear_circle = 2131230990;
			
			public const int clock_fast_forward = 2131230991;
			
			public const int ColoredDateCalender = 2131230992;
			
			public const int common_full_open_on_phone = 2131231016;
			
			public const int common_google_signin_btn_icon_dark = 2131231017;
			
			public const int common_google_signin_btn_icon_dark_focused = 2131231018;
			
			public const int common_google_signin_btn_icon_dark_normal = 2131231019;
			
			public const int common_google_signin_btn_icon_dark_normal_background = 2131231020;
			
			public const int common_google_signin_btn_icon_disabled = 2131231021;
			
			public const int common_google_signin_btn_icon_light = 2131231022;
			
			public const int common_google_signin_btn_icon_light_focused = 2131231023;
			
			public const int common_google_signin_btn_icon_light_normal = 2131231024;
			
			public const int common_google_signin_btn_icon_light_normal_background = 2131231025;
			
			public const int common_google_signin_btn_text_dark = 2131231026;
			
			public const int common_google_signin_btn_text_dark_focused = 2131231027;
			
			public const int common_google_signin_btn_text_dark_normal = 2131231028;
			
			public const int common_google_signin_btn_text_dark_normal_background = 2131231029;
			
			public const int common_google_signin_btn_text_disabled = 2131231030;
			
			public const int common_google_signin_btn_text_light = 2131231031;
			
			public const int common_google_signin_btn_text_light_focused = 2131231032;
			
			public const int common_google_signin_btn_text_light_normal = 2131231033;
			
			public const int common_google_signin_btn_text_light_normal_background = 2131231034;
			
			public const int Communication = 2131231035;
			
			public const int com_facebook_auth_dialog_background = 2131230993;
			
			public const int com_facebook_auth_dialog_cancel_background = 2131230994;
			
			public const int com_facebook_auth_dialog_header_background = 2131230995;
			
			public const int com_facebook_button_background = 2131230996;
			
			public const int com_facebook_button_icon = 2131230997;
			
			public const int com_facebook_button_like_background = 2131230998;
			
			public const int com_facebook_button_like_icon_selected = 2131230999;
			
			public const int com_facebook_button_send_background = 2131231000;
			
			public const int com_facebook_button_send_icon_blue = 2131231001;
			
			public const int com_facebook_button_send_icon_white = 2131231002;
			
			public const int com_facebook_close = 2131231003;
			
			public const int com_facebook_favicon_blue = 2131231004;
			
			public const int com_facebook_profile_picture_blank_portrait = 2131231005;
			
			public const int com_facebook_profile_picture_blank_square = 2131231006;
			
			public const int com_facebook_send_button_icon = 2131231007;
			
			public const int com_facebook_tooltip_black_background = 2131231008;
			
			public const int com_facebook_tooltip_black_bottomnub = 2131231009;
			
			public const int com_facebook_tooltip_black_topnub = 2131231010;
			
			public const int com_facebook_tooltip_black_xout = 2131231011;
			
			public const int com_facebook_tooltip_blue_background = 2131231012;
			
			public const int com_facebook_tooltip_blue_bottomnub = 2131231013;
			
			public const int com_facebook_tooltip_blue_topnub = 2131231014;
			
			public const int com_facebook_tooltip_blue_xout = 2131231015;
			
			public const int confetti_background = 2131231036;
			
			public const int congratulations_changepassword = 2131231037;
			
			public const int congratulations_createaccount = 2131231038;
			
			public const int congratulations_createaccount_not_verified = 2131231039;
			
			public const int congratulations_update_mobilenumber = 2131231040;
			
			public const int contactus_spinner_selector_arrow = 2131231041;
			
			public const int corner_radius_top_right = 2131231042;
			
			public const int countryselection_close = 2131231043;
			
			public const int countryselection_search = 2131231044;
			
			public const int createaccount_prepare = 2131231046;
			
			public const int create_account_selfie = 2131231045;
			
			public const int cross = 2131231047;
			
			public const int crown = 2131231048;
			
			public const int ct_audio = 2131231049;
			
			public const int ct_close = 2131231050;
			
			public const int ct_ic_arrow_back_white_24dp = 2131231051;
			
			public const int ct_ic_fullscreen_expand = 2131231052;
			
			public const int ct_image = 2131231053;
			
			public const int ct_read_circle = 2131231054;
			
			public const int ct_selected_dot = 2131231055;
			
			public const int ct_unselected_dot = 2131231056;
			
			public const int ct_video_1 = 2131231057;
			
			public const int ct_volume_off = 2131231058;
			
			public const int ct_volume_on = 2131231059;
			
			public const int dashboard_balance_drag_anchor = 2131231060;
			
			public const int dashboard_card_atmpin_background = 2131231061;
			
			public const int dashboard_card_billpayments_background = 2131231062;
			
			public const int dashboard_card_c3toc3_background = 2131231063;
			
			public const int dashboard_card_iphone = 2131231064;
			
			public const int dashboard_card_progressbarBackground = 2131231065;
			
			public const int dashboard_card_progressbarBrownBackground = 2131231066;
			
			public const int dashboard_card_progressbarGradient = 2131231067;
			
			public const int dashboard_card_progressbarLightBackground = 2131231068;
			
			public const int dashboard_card_progressbarYellowBackground = 2131231069;
			
			public const int dashboard_cards_background = 2131231070;
			
			public const int dashboard_cards_balance_bottom_border = 2131231071;
			
			public const int dashboard_cards_billpayments_button = 2131231072;
			
			public const int dashboard_cards_button_background = 2131231073;
			
			public const int dashboard_cards_contact_background = 2131231074;
			
			public const int dashboard_cards_loan_approved = 2131231075;
			
			public const int dashboard_cards_quickactions_none = 2131231076;
			
			public const int dashboard_cards_salaryadvance = 2131231077;
			
			public const int dashboard_cards_tip1_background = 2131231078;
			
			public const int dashboard_cards_tip2_background = 2131231079;
			
			public const int dashboard_cards_tip3_background = 2131231080;
			
			public const int dashboard_cards_tip4_background = 2131231081;
			
			public const int dashboard_cards_tip5_background = 2131231082;
			
			public const int dashboard_profile = 2131231083;
			
			public const int dashboard_tip = 2131231084;
			
			public const int dashboard_view_transactions = 2131231085;
			
			public const int DateCalender = 2131231086;
			
			public const int design_fab_background = 2131231087;
			
			public const int design_ic_visibility = 2131231088;
			
			public const int design_ic_visibility_off = 2131231089;
			
			public const int design_password_eye = 2131231090;
			
			public const int design_snackbar_background = 2131231091;
			
			public const int DiamondProgressBar = 2131231092;
			
			public const int divider = 2131231093;
			
			public const int divider_dark = 2131231094;
			
			public const int donation_amount_cell_background = 2131231095;
			
			public const int dotted_buttonborder = 2131231096;
			
			public const int dotted_line = 2131231097;
			
			public const int dotted_line_grey = 2131231098;
			
			public const int dotted_rounded_rectangleborder = 2131231099;
			
			public const int downarrow_white = 2131231100;
			
			public const int download_icon_quavozo = 2131231101;
			
			public const int downtime = 2131231102;
			
			public const int edittext_background = 2131231103;
			
			public const int edittext_cursor = 2131231104;
			
			public const int eid_facts_icon_circle = 2131231105;
			
			public const int eid_front_confirmation_bad1 = 2131231106;
			
			public const int eid_front_confirmation_bad2 = 2131231107;
			
			public const int eid_front_confirmation_good = 2131231108;
			
			public const int ellipse_18 = 2131231109;
			
			public const int ellipse_nol_instrunctions = 2131231110;
			
			public const int empty_linear_divider = 2131231111;
			
			public const int empty_white_circle = 2131231112;
			
			public const int enter_pin_image = 2131231113;
			
			public const int envelope = 2131231114;
			
			public const int error = 2131231115;
			
			public const int eta = 2131231116;
			
			public const int ewa_abhi_logo = 2131231117;
			
			public const int Exchange = 2131231118;
			
			public const int exo_controls_fastforward = 2131231119;
			
			public const int exo_controls_fullscreen_enter = 2131231120;
			
			public const int exo_controls_fullscreen_exit = 2131231121;
			
			public const int exo_controls_next = 2131231122;
			
			public const int exo_controls_pause = 2131231123;
			
			public const int exo_controls_play = 2131231124;
			
			public const int exo_controls_previous = 2131231125;
			
			public const int exo_controls_repeat_all = 2131231126;
			
			public const int exo_controls_repeat_off = 2131231127;
			
			public const int exo_controls_repeat_one = 2131231128;
			
			public const int exo_controls_rewind = 2131231129;
			
			public const int exo_controls_shuffle_off = 2131231130;
			
			public const int exo_controls_shuffle_on = 2131231131;
			
			public const int exo_controls_vr = 2131231132;
			
			public const int exo_edit_mode_logo = 2131231133;
			
			public const int exo_icon_circular_play = 2131231151;
			
			public const int exo_icon_fastforward = 2131231152;
			
			public const int exo_icon_fullscreen_enter = 2131231153;
			
			public const int exo_icon_fullscreen_exit = 2131231154;
			
			public const int exo_icon_next = 2131231155;
			
			public const int exo_icon_pause = 2131231156;
			
			public const int exo_icon_play = 2131231157;
			
			public const int exo_icon_previous = 2131231158;
			
			public const int exo_icon_repeat_all = 2131231159;
			
			public const int exo_icon_repeat_off = 2131231160;
			
			public const int exo_icon_repeat_one = 2131231161;
			
			public const int exo_icon_rewind = 2131231162;
			
			public const int exo_icon_shuffle_off = 2131231163;
			
			public const int exo_icon_shuffle_on = 2131231164;
			
			public const int exo_icon_stop = 2131231165;
			
			public const int exo_icon_vr = 2131231166;
			
			public const int exo_ic_audiotrack = 2131231134;
			
			public const int exo_ic_check = 2131231135;
			
			public const int exo_ic_chevron_left = 2131231136;
			
			public const int exo_ic_chevron_right = 2131231137;
			
			public const int exo_ic_default_album_image = 2131231138;
			
			public const int exo_ic_forward = 2131231139;
			
			public const int exo_ic_fullscreen_enter = 2131231140;
			
			public const int exo_ic_fullscreen_exit = 2131231141;
			
			public const int exo_ic_pause_circle_filled = 2131231142;
			
			public const int exo_ic_play_circle_filled = 2131231143;
			
			public const int exo_ic_rewind = 2131231144;
			
			public const int exo_ic_settings = 2131231145;
			
			public const int exo_ic_skip_next = 2131231146;
			
			public const int exo_ic_skip_previous = 2131231147;
			
			public const int exo_ic_speed = 2131231148;
			
			public const int exo_ic_subtitle_off = 2131231149;
			
			public const int exo_ic_subtitle_on = 2131231150;
			
			public const int exo_notification_fastforward = 2131231167;
			
			public const int exo_notification_next = 2131231168;
			
			public const int exo_notification_pause = 2131231169;
			
			public const int exo_notification_play = 2131231170;
			
			public const int exo_notification_previous = 2131231171;
			
			public const int exo_notification_rewind = 2131231172;
			
			public const int exo_notification_small_icon = 2131231173;
			
			public const int exo_notification_stop = 2131231174;
			
			public const int exo_rounded_rectangle = 2131231175;
			
			public const int exo_styled_controls_audiotrack = 2131231176;
			
			public const int exo_styled_controls_check = 2131231177;
			
			public const int exo_styled_controls_fastforward = 2131231178;
			
			public const int exo_styled_controls_fullscreen_enter = 2131231179;
			
			public const int exo_styled_controls_fullscreen_exit = 2131231180;
			
			public const int exo_styled_controls_next = 2131231181;
			
			public const int exo_styled_controls_overflow_hide = 2131231182;
			
			public const int exo_styled_controls_overflow_show = 2131231183;
			
			public const int exo_styled_controls_pause = 2131231184;
			
			public const int exo_styled_controls_play = 2131231185;
			
			public const int exo_styled_controls_previous = 2131231186;
			
			public const int exo_styled_controls_repeat_all = 2131231187;
			
			public const int exo_styled_controls_repeat_off = 2131231188;
			
			public const int exo_styled_controls_repeat_one = 2131231189;
			
			public const int exo_styled_controls_rewind = 2131231190;
			
			public const int exo_styled_controls_settings = 2131231191;
			
			public const int exo_styled_controls_shuffle_off = 2131231192;
			
			public const int exo_styled_controls_shuffle_on = 2131231193;
			
			public const int exo_styled_controls_speed = 2131231194;
			
			public const int exo_styled_controls_subtitle_off = 2131231195;
			
			public const int exo_styled_controls_subtitle_on = 2131231196;
			
			public const int exo_styled_controls_vr = 2131231197;
			
			public const int fileuploaded = 2131231198;
			
			public const int fill_emirates_id_shape = 2131231199;
			
			public const int fingerprint_dialog_error = 2131231200;
			
			public const int fingerprint_dialog_fp_icon = 2131231201;
			
			public const int flags = 2131231276;
			
			public const int flag_ae = 2131231202;
			
			public const int flag_af = 2131231203;
			
			public const int flag_ar = 2131231204;
			
			public const int flag_au = 2131231205;
			
			public const int flag_bd = 2131231206;
			
			public const int flag_be = 2131231207;
			
			public const int flag_bh = 2131231208;
			
			public const int flag_bn = 2131231209;
			
			public const int flag_br = 2131231210;
			
			public const int flag_bt = 2131231211;
			
			public const int flag_bw = 2131231212;
			
			public const int flag_cd = 2131231213;
			
			public const int flag_cm = 2131231214;
			
			public const int flag_co = 2131231215;
			
			public const int flag_cr = 2131231216;
			
			public const int flag_dk = 2131231217;
			
			public const int flag_do = 2131231218;
			
			public const int flag_ec = 2131231219;
			
			public const int flag_eg = 2131231220;
			
			public const int flag_es = 2131231221;
			
			public const int flag_et = 2131231222;
			
			public const int flag_eu = 2131231223;
			
			public const int flag_fj = 2131231224;
			
			public const int flag_fr = 2131231225;
			
			public const int flag_gb = 2131231226;
			
			public const int flag_ge = 2131231227;
			
			public const int flag_gh = 2131231228;
			
			public const int flag_gr = 2131231229;
			
			public const int flag_gt = 2131231230;
			
			public const int flag_hk = 2131231231;
			
			public const int flag_hn = 2131231232;
			
			public const int flag_id = 2131231233;
			
			public const int flag_ie = 2131231234;
			
			public const int flag_in = 2131231235;
			
			public const int flag_jm = 2131231236;
			
			public const int flag_jo = 2131231237;
			
			public const int flag_ke = 2131231238;
			
			public const int flag_kh = 2131231239;
			
			public const int flag_kw = 2131231240;
			
			public const int flag_lb = 2131231241;
			
			public const int flag_lk = 2131231242;
			
			public const int flag_ma = 2131231243;
			
			public const int flag_md = 2131231244;
			
			public const int flag_mp = 2131231245;
			
			public const int flag_mr = 2131231246;
			
			public const int flag_mv = 2131231247;
			
			public const int flag_mw = 2131231248;
			
			public const int flag_mx = 2131231249;
			
			public const int flag_my = 2131231250;
			
			public const int flag_ng = 2131231251;
			
			public const int flag_ni = 2131231252;
			
			public const int flag_np = 2131231253;
			
			public const int flag_nz = 2131231254;
			
			public const int flag_om = 2131231255;
			
			public const int flag_pe = 2131231256;
			
			public const int flag_ph = 2131231257;
			
			public const int flag_pk = 2131231258;
			
			public const int flag_ps = 2131231259;
			
			public const int flag_pt = 2131231260;
			
			public const int flag_pw = 2131231261;
			
			public const int flag_rw = 2131231262;
			
			public const int flag_sc = 2131231263;
			
			public const int flag_sg = 2131231264;
			
			public const int flag_sl = 2131231265;
			
			public const int flag_sn = 2131231266;
			
			public const int flag_sv = 2131231267;
			
			public const int flag_th = 2131231268;
			
			public const int flag_tn = 2131231269;
			
			public const int flag_tz = 2131231270;
			
			public const int flag_ug = 2131231271;
			
			public const int flag_us = 2131231272;
			
			public const int flag_vn = 2131231273;
			
			public const int flag_za = 2131231274;
			
			public const int flag_zm = 2131231275;
			
			public const int FreeDelivery = 2131231277;
			
			public const int freetransfer_background = 2131231278;
			
			public const int globe = 2131231279;
			
			public const int goldencoin_luckydraw = 2131231281;
			
			public const int golden_cup = 2131231280;
			
			public const int googleg_disabled_color_18 = 2131231282;
			
			public const int googleg_standard_color_18 = 2131231283;
			
			public const int gradient_rectangle_c3blue_16 = 2131231284;
			
			public const int green_button = 2131231285;
			
			public const int green_check_mark = 2131231286;
			
			public const int grey_300_margin_background = 2131231287;
			
			public const int grey_margin_background = 2131231288;
			
			public const int header_ob_bannerImageView = 2131231289;
			
			public const int help = 2131231290;
			
			public const int help_drararix_plus_nominee = 2131231291;
			
			public const int help_hand = 2131231292;
			
			public const int help_operator = 2131231293;
			
			public const int icon_directtransfer_cancel = 2131231517;
			
			public const int icon_directtransfer_reversed = 2131231518;
			
			public const int icon_player_maximize = 2131231519;
			
			public const int icon_player_pause = 2131231520;
			
			public const int icon_player_play = 2131231521;
			
			public const int icon_video_error = 2131231522;
			
			public const int ic_activate_card = 2131231294;
			
			public const int ic_atm_pin = 2131231295;
			
			public const int ic_audiotrack_dark = 2131231296;
			
			public const int ic_audiotrack_light = 2131231297;
			
			public const int ic_banktransfer = 2131231298;
			
			public const int ic_c3toc3 = 2131231299;
			
			public const int ic_calendar = 2131231300;
			
			public const int ic_card = 2131231301;
			
			public const int ic_card_blocked = 2131231302;
			
			public const int ic_cashpickup = 2131231303;
			
			public const int ic_cashpickuplogo = 2131231304;
			
			public const int ic_checked_checkbox = 2131231305;
			
			public const int ic_clock_black_24dp = 2131231306;
			
			public const int ic_close = 2131231307;
			
			public const int ic_copy = 2131231308;
			
			public const int ic_dialog_close_dark = 2131231309;
			
			public const int ic_dialog_close_light = 2131231310;
			
			public const int ic_download = 2131231311;
			
			public const int ic_fees_and_charges = 2131231312;
			
			public const int ic_final_step = 2131231313;
			
			public const int ic_gift = 2131231314;
			
			public const int ic_gift_envelope = 2131231315;
			
			public const int ic_group_collapse_00 = 2131231316;
			
			public const int ic_group_collapse_01 = 2131231317;
			
			public const int ic_group_collapse_02 = 2131231318;
			
			public const int ic_group_collapse_03 = 2131231319;
			
			public const int ic_group_collapse_04 = 2131231320;
			
			public const int ic_group_collapse_05 = 2131231321;
			
			public const int ic_group_collapse_06 = 2131231322;
			
			public const int ic_group_collapse_07 = 2131231323;
			
			public const int ic_group_collapse_08 = 2131231324;
			
			public const int ic_group_collapse_09 = 2131231325;
			
			public const int ic_group_collapse_10 = 2131231326;
			
			public const int ic_group_collapse_11 = 2131231327;
			
			public const int ic_group_collapse_12 = 2131231328;
			
			public const int ic_group_collapse_13 = 2131231329;
			
			public const int ic_group_collapse_14 = 2131231330;
			
			public const int ic_group_collapse_15 = 2131231331;
			
			public const int ic_group_expand_00 = 2131231332;
			
			public const int ic_group_expand_01 = 2131231333;
			
			public const int ic_group_expand_02 = 2131231334;
			
			public const int ic_group_expand_03 = 2131231335;
			
			public const int ic_group_expand_04 = 2131231336;
			
			public const int ic_group_expand_05 = 2131231337;
			
			public const int ic_group_expand_06 = 2131231338;
			
			public const int ic_group_expand_07 = 2131231339;
			
			public const int ic_group_expand_08 = 2131231340;
			
			public const int ic_group_expand_09 = 2131231341;
			
			public const int ic_group_expand_10 = 2131231342;
			
			public const int ic_group_expand_11 = 2131231343;
			
			public const int ic_group_expand_12 = 2131231344;
			
			public const int ic_group_expand_13 = 2131231345;
			
			public const int ic_group_expand_14 = 2131231346;
			
			public const int ic_group_expand_15 = 2131231347;
			
			public const int ic_hardcopy = 2131231348;
			
			public const int ic_info = 2131231349;
			
			public const int ic_keep_account_safe = 2131231350;
			
			public const int ic_keyboard_black_24dp = 2131231351;
			
			public const int ic_launcher_foreground = 2131231352;
			
			public const int ic_m3_chip_check = 2131231353;
			
			public const int ic_m3_chip_checked_circle = 2131231354;
			
			public const int ic_m3_chip_close = 2131231355;
			
			public const int ic_media_pause_dark = 2131231356;
			
			public const int ic_media_pause_light = 2131231357;
			
			public const int ic_media_play_dark = 2131231358;
			
			public const int ic_media_play_light = 2131231359;
			
			public const int ic_media_stop_dark = 2131231360;
			
			public const int ic_media_stop_light = 2131231361;
			
			public const int ic_mr_button_connected_00_dark = 2131231362;
			
			public const int ic_mr_button_connected_00_light = 2131231363;
			
			public const int ic_mr_button_connected_01_dark = 2131231364;
			
			public const int ic_mr_button_connected_01_light = 2131231365;
			
			public const int ic_mr_button_connected_02_dark = 2131231366;
			
			public const int ic_mr_button_connected_02_light = 2131231367;
			
			public const int ic_mr_button_connected_03_dark = 2131231368;
			
			public const int ic_mr_button_connected_03_light = 2131231369;
			
			public const int ic_mr_button_connected_04_dark = 2131231370;
			
			public const int ic_mr_button_connected_04_light = 2131231371;
			
			public const int ic_mr_button_connected_05_dark = 2131231372;
			
			public const int ic_mr_button_connected_05_light = 2131231373;
			
			public const int ic_mr_button_connected_06_dark = 2131231374;
			
			public const int ic_mr_button_connected_06_light = 2131231375;
			
			public const int ic_mr_button_connected_07_dark = 2131231376;
			
			public const int ic_mr_button_connected_07_light = 2131231377;
			
			public const int ic_mr_button_connected_08_dark = 2131231378;
			
			public const int ic_mr_button_connected_08_light = 2131231379;
			
			public const int ic_mr_button_connected_09_dark = 2131231380;
			
			public const int ic_mr_button_connected_09_light = 2131231381;
			
			public const int ic_mr_button_connected_10_dark = 2131231382;
			
			public const int ic_mr_button_connected_10_light = 2131231383;
			
			public const int ic_mr_button_connected_11_dark = 2131231384;
			
			public const int ic_mr_button_connected_11_light = 2131231385;
			
			public const int ic_mr_button_connected_12_dark = 2131231386;
			
			public const int ic_mr_button_connected_12_light = 2131231387;
			
			public const int ic_mr_button_connected_13_dark = 2131231388;
			
			public const int ic_mr_button_connected_13_light = 2131231389;
			
			public const int ic_mr_button_connected_14_dark = 2131231390;
			
			public const int ic_mr_button_connected_14_light = 2131231391;
			
			public const int ic_mr_button_connected_15_dark = 2131231392;
			
			public const int ic_mr_button_connected_15_light = 2131231393;
			
			public const int ic_mr_button_connected_16_dark = 2131231394;
			
			public const int ic_mr_button_connected_16_light = 2131231395;
			
			public const int ic_mr_button_connected_17_dark = 2131231396;
			
			public const int ic_mr_button_connected_17_light = 2131231397;
			
			public const int ic_mr_button_connected_18_dark = 2131231398;
			
			public const int ic_mr_button_connected_18_light = 2131231399;
			
			public const int ic_mr_button_connected_19_dark = 2131231400;
			
			public const int ic_mr_button_connected_19_light = 2131231401;
			
			public const int ic_mr_button_connected_20_dark = 2131231402;
			
			public const int ic_mr_button_connected_20_light = 2131231403;
			
			public const int ic_mr_button_connected_21_dark = 2131231404;
			
			public const int ic_mr_button_connected_21_light = 2131231405;
			
			public const int ic_mr_button_connected_22_dark = 2131231406;
			
			public const int ic_mr_button_connected_22_light = 2131231407;
			
			public const int ic_mr_button_connected_23_dark = 2131231408;
			
			public const int ic_mr_button_connected_23_light = 2131231409;
			
			public const int ic_mr_button_connected_24_dark = 2131231410;
			
			public const int ic_mr_button_connected_24_light = 2131231411;
			
			public const int ic_mr_button_connected_25_dark = 2131231412;
			
			public const int ic_mr_button_connected_25_light = 2131231413;
			
			public const int ic_mr_button_connected_26_dark = 2131231414;
			
			public const int ic_mr_button_connected_26_light = 2131231415;
			
			public const int ic_mr_button_connected_27_dark = 2131231416;
			
			public const int ic_mr_button_connected_27_light = 2131231417;
			
			public const int ic_mr_button_connected_28_dark = 2131231418;
			
			public const int ic_mr_button_connected_28_light = 2131231419;
			
			public const int ic_mr_button_connected_29_dark = 2131231420;
			
			public const int ic_mr_button_connected_29_light = 2131231421;
			
			public const int ic_mr_button_connected_30_dark = 2131231422;
			
			public const int ic_mr_button_connected_30_light = 2131231423;
			
			public const int ic_mr_button_connecting_00_dark = 2131231424;
			
			public const int ic_mr_button_connecting_00_light = 2131231425;
			
			public const int ic_mr_button_connecting_01_dark = 2131231426;
			
			public const int ic_mr_button_connecting_01_light = 2131231427;
			
			public const int ic_mr_button_connecting_02_dark = 2131231428;
			
			public const int ic_mr_button_connecting_02_light = 2131231429;
			
			public const int ic_mr_button_connecting_03_dark = 2131231430;
			
			public const int ic_mr_button_connecting_03_light = 2131231431;
			
			public const int ic_mr_button_connecting_04_dark = 2131231432;
			
			public const int ic_mr_button_connecting_04_light = 2131231433;
			
			public const int ic_mr_button_connecting_05_dark = 2131231434;
			
			public const int ic_mr_button_connecting_05_light = 2131231435;
			
			public const int ic_mr_button_connecting_06_dark = 2131231436;
			
			public const int ic_mr_button_connecting_06_light = 2131231437;
			
			public const int ic_mr_button_connecting_07_dark = 2131231438;
			
			public const int ic_mr_button_connecting_07_light = 2131231439;
			
			public const int ic_mr_button_connecting_08_dark = 2131231440;
			
			public const int ic_mr_button_connecting_08_light = 2131231441;
			
			public const int ic_mr_button_connecting_09_dark = 2131231442;
			
			public const int ic_mr_button_connecting_09_light = 2131231443;
			
			public const int ic_mr_button_connecting_10_dark = 2131231444;
			
			public const int ic_mr_button_connecting_10_light = 2131231445;
			
			public const int ic_mr_button_connecting_11_dark = 2131231446;
			
			public const int ic_mr_button_connecting_11_light = 2131231447;
			
			public const int ic_mr_button_connecting_12_dark = 2131231448;
			
			public const int ic_mr_button_connecting_12_light = 2131231449;
			
			public const int ic_mr_button_connecting_13_dark = 2131231450;
			
			public const int ic_mr_button_connecting_13_light = 2131231451;
			
			public const int ic_mr_button_connecting_14_dark = 2131231452;
			
			public const int ic_mr_button_connecting_14_light = 2131231453;
			
			public const int ic_mr_button_connecting_15_dark = 2131231454;
			
			public const int ic_mr_button_connecting_15_light = 2131231455;
			
			public const int ic_mr_button_connecting_16_dark = 2131231456;
			
			public const int ic_mr_button_connecting_16_light = 2131231457;
			
			public const int ic_mr_button_connecting_17_dark = 2131231458;
			
			public const int ic_mr_button_connecting_17_light = 2131231459;
			
			public const int ic_mr_button_connecting_18_dark = 2131231460;
			
			public const int ic_mr_button_connecting_18_light = 2131231461;
			
			public const int ic_mr_button_connecting_19_dark = 2131231462;
			
			public const int ic_mr_button_connecting_19_light = 2131231463;
			
			public const int ic_mr_button_connecting_20_dark = 2131231464;
			
			public const int ic_mr_button_connecting_20_light = 2131231465;
			
			public const int ic_mr_button_connecting_21_dark = 2131231466;
			
			public const int ic_mr_button_connecting_21_light = 2131231467;
			
			public const int ic_mr_button_connecting_22_dark = 2131231468;
			
			public const int ic_mr_button_connecting_22_light = 2131231469;
			
			public const int ic_mr_button_connecting_23_dark = 2131231470;
			
			public const int ic_mr_button_connecting_23_light = 2131231471;
			
			public const int ic_mr_button_connecting_24_dark = 2131231472;
			
			public const int ic_mr_button_connecting_24_light = 2131231473;
			
			public const int ic_mr_button_connecting_25_dark = 2131231474;
			
			public const int ic_mr_button_connecting_25_light = 2131231475;
			
			public const int ic_mr_button_connecting_26_dark = 2131231476;
			
			public const int ic_mr_button_connecting_26_light = 2131231477;
			
			public const int ic_mr_button_connecting_27_dark = 2131231478;
			
			public const int ic_mr_button_connecting_27_light = 2131231479;
			
			public const int ic_mr_button_connecting_28_dark = 2131231480;
			
			public const int ic_mr_button_connecting_28_light = 2131231481;
			
			public const int ic_mr_button_connecting_29_dark = 2131231482;
			
			public const int ic_mr_button_connecting_29_light = 2131231483;
			
			public const int ic_mr_button_connecting_30_dark = 2131231484;
			
			public const int ic_mr_button_connecting_30_light = 2131231485;
			
			public const int ic_mr_button_disabled_dark = 2131231486;
			
			public const int ic_mr_button_disabled_light = 2131231487;
			
			public const int ic_mr_button_disconnected_dark = 2131231488;
			
			public const int ic_mr_button_disconnected_light = 2131231489;
			
			public const int ic_mr_button_grey = 2131231490;
			
			public const int ic_mtrl_checked_circle = 2131231491;
			
			public const int ic_mtrl_chip_checked_black = 2131231492;
			
			public const int ic_mtrl_chip_checked_circle = 2131231493;
			
			public const int ic_mtrl_chip_close_circle = 2131231494;
			
			public const int ic_next_step = 2131231495;
			
			public const int ic_payslips = 2131231496;
			
			public const int ic_pencil = 2131231497;
			
			public const int ic_phonebook = 2131231498;
			
			public const int ic_salary_advance_loan = 2131231499;
			
			public const int ic_selfie = 2131231500;
			
			public const int ic_share = 2131231501;
			
			public const int ic_softcopy = 2131231502;
			
			public const int ic_statements = 2131231503;
			
			public const int ic_transfer_money_home = 2131231504;
			
			public const int ic_transfer_started = 2131231505;
			
			public const int ic_tryagain = 2131231506;
			
			public const int ic_unchecked_checkbox = 2131231507;
			
			public const int ic_vol_mute = 2131231508;
			
			public const int ic_vol_type_speaker_dark = 2131231509;
			
			public const int ic_vol_type_speaker_group_dark = 2131231510;
			
			public const int ic_vol_type_speaker_group_light = 2131231511;
			
			public const int ic_vol_type_speaker_light = 2131231512;
			
			public const int ic_vol_type_tv_dark = 2131231513;
			
			public const int ic_vol_type_tv_light = 2131231514;
			
			public const int ic_vol_unmute = 2131231515;
			
			public const int ic_whatsapp = 2131231516;
			
			public const int id_back_camera_frame = 2131231523;
			
			public const int id_front_camera_frame = 2131231524;
			
			public const int id_passport_camera_frame = 2131231525;
			
			public const int id_photo_back_emiratesid = 2131231526;
			
			public const int id_photo_front_emiratesid = 2131231527;
			
			public const int id_photo_front_passport = 2131231528;
			
			public const int id_requirement_atmpin = 2131231529;
			
			public const int id_requirement_card = 2131231530;
			
			public const int id_requirement_lock = 2131231531;
			
			public const int id_requirement_sendmoney = 2131231532;
			
			public const int iloe_card_banner = 2131231533;
			
			public const int iloe_card_dubai_insurance = 2131231534;
			
			public const int iloe_card_dubai_insurance_v2 = 2131231535;
			
			public const int iloe_congratulations = 2131231536;
			
			public const int iloe_getinsurance_arrow = 2131231537;
			
			public const int iloe_payment_failed = 2131231538;
			
			public const int iloe_payment_successful = 2131231539;
			
			public const int iloe_policydetails_done = 2131231540;
			
			public const int iloe_renewal_status_image = 2131231541;
			
			public const int iloe_select_premium = 2131231542;
			
			public const int iloe_status_failed = 2131231543;
			
			public const int iloe_status_overdue = 2131231544;
			
			public const int iloe_status_pending = 2131231545;
			
			public const int iloe_status_upcoming = 2131231546;
			
			public const int iloe_summary_info = 2131231547;
			
			public const int imagewithinitialsandcountry_background = 2131231571;
			
			public const int image_aedtenk_cash = 2131231548;
			
			public const int image_bg_top_corners_rounded = 2131231549;
			
			public const int image_QuavoZoLifeinsurance_Successfull = 2131231551;
			
			public const int image_QuavoZo_UnCheck = 2131231550;
			
			public const int Image_Check = 2131231552;
			
			public const int image_donation_successful = 2131231553;
			
			public const int image_gift_box = 2131231554;
			
			public const int image_golden_crown = 2131231558;
			
			public const int image_gold_coin = 2131231555;
			
			public const int image_gold_crown = 2131231556;
			
			public const int image_gold_ticket = 2131231557;
			
			public const int image_green_check = 2131231559;
			
			public const int image_last_winner = 2131231560;
			
			public const int Image_Migration_Confirmation = 2131231561;
			
			public const int image_mttick = 2131231562;
			
			public const int image_nol = 2131231563;
			
			public const int image_play = 2131231564;
			
			public const int Image_RakInsurance = 2131231565;
			
			public const int image_SA_InformationYellow = 2131231566;
			
			public const int image_SA_WarningRed = 2131231567;
			
			public const int Image_SelectedLanguage = 2131231568;
			
			public const int Image_SMSMigration_Sad = 2131231569;
			
			public const int Image_UnselectedLanguage = 2131231570;
			
			public const int inapprating_cancel = 2131231573;
			
			public const int inapprating_greenrating = 2131231574;
			
			public const int inapprating_orangerating = 2131231575;
			
			public const int inapprating_redrating = 2131231576;
			
			public const int inapprating_unselectedrating = 2131231577;
			
			public const int info = 2131231578;
			
			public const int international_transfer_type = 2131231579;
			
			public const int invalid = 2131231580;
			
			public const int in_app_camagin_iphone = 2131231572;
			
			public const int kyc_camera_toolbar_passport = 2131231581;
			
			public const int kyc_help_passport_2 = 2131231582;
			
			public const int kyc_validating_passport = 2131231583;
			
			public const int leavemanagmentsuccess = 2131231584;
			
			public const int leaverequests_annualleave = 2131231586;
			
			public const int leaverequests_balancebackground = 2131231587;
			
			public const int leaverequests_sickleave = 2131231588;
			
			public const int leaverequest_norequests = 2131231585;
			
			public const int life_insurance = 2131231589;
			
			public const int light_bulb = 2131231590;
			
			public const int LockIcon = 2131231591;
			
			public const int logo_c3 = 2131231592;
			
			public const int logo_veltalix = 2131231593;
			
			public const int loyalty_1 = 2131231594;
			
			public const int loyalty_2 = 2131231595;
			
			public const int loyalty_active = 2131231596;
			
			public const int loyalty_envelope_icon = 2131231597;
			
			public const int loyalty_free = 2131231598;
			
			public const int loyalty_free_first_transfer_image = 2131231599;
			
			public const int loyalty_free_progress_transfer_image = 2131231600;
			
			public const int loyalty_inactive = 2131231601;
			
			public const int LuluExchange = 2131231602;
			
			public const int m3_appbar_background = 2131231603;
			
			public const int m3_popupmenu_background_overlay = 2131231604;
			
			public const int m3_radiobutton_ripple = 2131231605;
			
			public const int m3_selection_control_ripple = 2131231606;
			
			public const int m3_tabs_background = 2131231607;
			
			public const int m3_tabs_line_indicator = 2131231608;
			
			public const int m3_tabs_rounded_line_indicator = 2131231609;
			
			public const int m3_tabs_transparent_background = 2131231610;
			
			public const int mainmenu_background = 2131231611;
			
			public const int mainmenu_bills = 2131231612;
			
			public const int mainmenu_bills_selected = 2131231613;
			
			public const int mainmenu_home = 2131231614;
			
			public const int mainmenu_home_selected = 2131231615;
			
			public const int mainmenu_profile = 2131231616;
			
			public const int mainmenu_profile_selected = 2131231617;
			
			public const int mainmenu_rates = 2131231618;
			
			public const int mainmenu_rates_selected = 2131231619;
			
			public const int mainmenu_recharge = 2131231620;
			
			public const int mainmenu_recharge_selected = 2131231621;
			
			public const int mainmenu_sadv = 2131231622;
			
			public const int mainmenu_sadv_selected = 2131231623;
			
			public const int mainmenu_sendmoney = 2131231624;
			
			public const int mainmenu_sendmoney_selected = 2131231625;
			
			public const int mainmenu_smsalerts = 2131231626;
			
			public const int mainmenu_smsalerts_selected = 2131231627;
			
			public const int mainpage_tab_layout_background = 2131231628;
			
			public const int material_cursor_drawable = 2131231629;
			
			public const int material_ic_calendar_black_24dp = 2131231630;
			
			public const int material_ic_clear_black_24dp = 2131231631;
			
			public const int material_ic_edit_black_24dp = 2131231632;
			
			public const int material_ic_keyboard_arrow_left_black_24dp = 2131231633;
			
			public const int material_ic_keyboard_arrow_next_black_24dp = 2131231634;
			
			public const int material_ic_keyboard_arrow_previous_black_24dp = 2131231635;
			
			public const int material_ic_keyboard_arrow_right_black_24dp = 2131231636;
			
			public const int material_ic_menu_arrow_down_black_24dp = 2131231637;
			
			public const int material_ic_menu_arrow_up_black_24dp = 2131231638;
			
			public const int messenger_bubble_large_blue = 2131231639;
			
			public const int messenger_bubble_large_white = 2131231640;
			
			public const int messenger_bubble_small_blue = 2131231641;
			
			public const int messenger_bubble_small_white = 2131231642;
			
			public const int messenger_button_blue_bg_round = 2131231643;
			
			public const int messenger_button_blue_bg_selector = 2131231644;
			
			public const int messenger_button_send_round_shadow = 2131231645;
			
			public const int messenger_button_white_bg_round = 2131231646;
			
			public const int messenger_button_white_bg_selector = 2131231647;
			
			public const int middlenav_showless = 2131231648;
			
			public const int middlenav_showmore = 2131231649;
			
			public const int middlenav_tag_rounded_background = 2131231650;
			
			public const int mobilenumber_updates = 2131231651;
			
			public const int mobileoperator_du = 2131231652;
			
			public const int mobileoperator_etisalat = 2131231653;
			
			public const int moneytranser_sliddownainmation = 2131231660;
			
			public const int moneytransferreferral = 2131231679;
			
			public const int moneytransfer_bank_symbol = 2131231661;
			
			public const int moneytransfer_card = 2131231662;
			
			public const int moneytransfer_cash_symbol = 2131231663;
			
			public const int moneytransfer_chargefree = 2131231664;
			
			public const int moneytransfer_disabled_download_symbol = 2131231665;
			
			public const int moneytransfer_download_symbol = 2131231666;
			
			public const int moneytransfer_edit = 2131231667;
			
			public const int moneytransfer_enterifsccode = 2131231668;
			
			public const int moneytransfer_fee = 2131231669;
			
			public const int moneytransfer_instant_bank = 2131231670;
			
			public const int moneytransfer_instant_cash = 2131231671;
			
			public const int moneytransfer_rate = 2131231672;
			
			public const int moneytransfer_rates = 2131231673;
			
			public const int moneytransfer_selectbank = 2131231674;
			
			public const int moneytransfer_slideupanimation = 2131231675;
			
			public const int moneytransfer_status_yellow_background = 2131231676;
			
			public const int moneytransfer_status_yellow_label = 2131231677;
			
			public const int moneytransfer_stepnumber_background = 2131231678;
			
			public const int money_transfer = 2131231654;
			
			public const int money_transfer_finished_bank = 2131231655;
			
			public const int money_transfer_finished_cash = 2131231656;
			
			public const int money_transfer_india = 2131231657;
			
			public const int money_transfer_location_symbol = 2131231658;
			
			public const int money_transfer_toolbar_button = 2131231659;
			
			public const int mr_button_connected_dark = 2131231680;
			
			public const int mr_button_connected_light = 2131231681;
			
			public const int mr_button_connecting_dark = 2131231682;
			
			public const int mr_button_connecting_light = 2131231683;
			
			public const int mr_button_dark = 2131231684;
			
			public const int mr_button_dark_static = 2131231685;
			
			public const int mr_button_light = 2131231686;
			
			public const int mr_button_light_static = 2131231687;
			
			public const int mr_cast_checkbox = 2131231688;
			
			public const int mr_cast_group_seekbar_track = 2131231689;
			
			public const int mr_cast_mute_button = 2131231690;
			
			public const int mr_cast_route_seekbar_track = 2131231691;
			
			public const int mr_cast_stop = 2131231692;
			
			public const int mr_cast_thumb = 2131231693;
			
			public const int mr_dialog_close_dark = 2131231694;
			
			public const int mr_dialog_close_light = 2131231695;
			
			public const int mr_dialog_material_background_dark = 2131231696;
			
			public const int mr_dialog_material_background_light = 2131231697;
			
			public const int mr_green_tick = 2131231698;
			
			public const int mr_group_collapse = 2131231699;
			
			public const int mr_group_expand = 2131231700;
			
			public const int mr_media_pause_dark = 2131231701;
			
			public const int mr_media_pause_light = 2131231702;
			
			public const int mr_media_play_dark = 2131231703;
			
			public const int mr_media_play_light = 2131231704;
			
			public const int mr_media_stop_dark = 2131231705;
			
			public const int mr_media_stop_light = 2131231706;
			
			public const int mr_promo = 2131231707;
			
			public const int mr_vol_type_audiotrack_dark = 2131231708;
			
			public const int mr_vol_type_audiotrack_light = 2131231709;
			
			public const int mtrl_bottomsheet_drag_handle = 2131231745;
			
			public const int mtrl_checkbox_button = 2131231746;
			
			public const int mtrl_checkbox_button_checked_unchecked = 2131231747;
			
			public const int mtrl_checkbox_button_icon = 2131231748;
			
			public const int mtrl_checkbox_button_icon_checked_indeterminate = 2131231749;
			
			public const int mtrl_checkbox_button_icon_checked_unchecked = 2131231750;
			
			public const int mtrl_checkbox_button_icon_indeterminate_checked = 2131231751;
			
			public const int mtrl_checkbox_button_icon_indeterminate_unchecked = 2131231752;
			
			public const int mtrl_checkbox_button_icon_unchecked_checked = 2131231753;
			
			public const int mtrl_checkbox_button_icon_unchecked_indeterminate = 2131231754;
			
			public const int mtrl_checkbox_button_unchecked_checked = 2131231755;
			
			public const int mtrl_dialog_background = 2131231756;
			
			public const int mtrl_dropdown_arrow = 2131231757;
			
			public const int mtrl_ic_arrow_drop_down = 2131231758;
			
			public const int mtrl_ic_arrow_drop_up = 2131231759;
			
			public const int mtrl_ic_cancel = 2131231760;
			
			public const int mtrl_ic_checkbox_checked = 2131231762;
			
			public const int mtrl_ic_checkbox_unchecked = 2131231763;
			
			public const int mtrl_ic_check_mark = 2131231761;
			
			public const int mtrl_ic_error = 2131231764;
			
			public const int mtrl_ic_indeterminate = 2131231765;
			
			public const int mtrl_navigation_bar_item_background = 2131231766;
			
			public const int mtrl_popupmenu_background = 2131231767;
			
			public const int mtrl_popupmenu_background_overlay = 2131231768;
			
			public const int mtrl_switch_thumb = 2131231769;
			
			public const int mtrl_switch_thumb_checked = 2131231770;
			
			public const int mtrl_switch_thumb_checked_pressed = 2131231771;
			
			public const int mtrl_switch_thumb_checked_unchecked = 2131231772;
			
			public const int mtrl_switch_thumb_pressed = 2131231773;
			
			public const int mtrl_switch_thumb_pressed_checked = 2131231774;
			
			public const int mtrl_switch_thumb_pressed_unchecked = 2131231775;
			
			public const int mtrl_switch_thumb_unchecked = 2131231776;
			
			public const int mtrl_switch_thumb_unchecked_checked = 2131231777;
			
			public const int mtrl_switch_thumb_unchecked_pressed = 2131231778;
			
			public const int mtrl_switch_track = 2131231779;
			
			public const int mtrl_switch_track_decoration = 2131231780;
			
			public const int mtrl_tabs_default_indicator = 2131231781;
			
			public const int mt_cash_pickup_yellow_background = 2131231710;
			
			public const int mt_cash_pickup_yellow_background_gray_border = 2131231711;
			
			public const int mt_closebuttonimage = 2131231712;
			
			public const int mt_completeprogress = 2131231713;
			
			public const int mt_firststepprogress = 2131231714;
			
			public const int mt_freetransfergift = 2131231715;
			
			public const int mt_goldincentive_india = 2131231716;
			
			public const int mt_goldincentive_nepal = 2131231717;
			
			public const int mt_goldincentive_pakistan = 2131231718;
			
			public const int mt_goldticket_background = 2131231719;
			
			public const int mt_gw_banner_avatar = 2131231720;
			
			public const int mt_gw_banner_background = 2131231721;
			
			public const int mt_gw_banner_mask = 2131231722;
			
			public const int mt_gw_banner_yellowbg = 2131231723;
			
			public const int mt_help = 2131231724;
			
			public const int mt_history_blue_label = 2131231725;
			
			public const int mt_history_green_label = 2131231726;
			
			public const int mt_history_grey_label = 2131231727;
			
			public const int mt_history_red_label = 2131231728;
			
			public const int mt_history_yellow_label = 2131231729;
			
			public const int mt_method_background = 2131231730;
			
			public const int mt_noprogress = 2131231731;
			
			public const int mt_partialprogress = 2131231732;
			
			public const int mt_personal_details = 2131231733;
			
			public const int mt_secondstepprogress = 2131231734;
			
			public const int mt_spinwheel = 2131231735;
			
			public const int mt_stepsecond = 2131231736;
			
			public const int mt_transferstatus_failed = 2131231737;
			
			public const int mt_transferstatus_pending = 2131231738;
			
			public const int mt_transferstatus_reversed = 2131231739;
			
			public const int mt_transferstatus_started = 2131231740;
			
			public const int mt_transferstatus_successful = 2131231741;
			
			public const int mt_videothumbnail_India = 2131231742;
			
			public const int mt_winrewards = 2131231743;
			
			public const int mt_you_can_win_gold_coin = 2131231744;
			
			public const int navigation_empty_icon = 2131231782;
			
			public const int nol_card = 2131231783;
			
			public const int nol_cards = 2131231784;
			
			public const int NoPayslipsImage = 2131231785;
			
			public const int notification = 2131231786;
			
			public const int notification_action_background = 2131231787;
			
			public const int notification_bg = 2131231788;
			
			public const int notification_bg_low = 2131231789;
			
			public const int notification_bg_low_normal = 2131231790;
			
			public const int notification_bg_low_pressed = 2131231791;
			
			public const int notification_bg_normal = 2131231792;
			
			public const int notification_bg_normal_pressed = 2131231793;
			
			public const int notification_icon_background = 2131231794;
			
			public const int notification_template_icon_bg = 2131231795;
			
			public const int notification_template_icon_low_bg = 2131231796;
			
			public const int notification_tile_bg = 2131231797;
			
			public const int notify_panel_notification_icon_bg = 2131231798;
			
			public const int offers_promotions = 2131231808;
			
			public const int offer_30k_bottom = 2131231799;
			
			public const int offer_30k_dashboard_card = 2131231800;
			
			public const int offer_30k_dashboard_card_left = 2131231801;
			
			public const int offer_30k_dashboard_card_right = 2131231802;
			
			public const int offer_30k_top_bn = 2131231803;
			
			public const int offer_30k_top_en = 2131231804;
			
			public const int offer_30k_top_hi = 2131231805;
			
			public const int offer_30k_top_hien = 2131231806;
			
			public const int offer_30k_top_ml = 2131231807;
			
			public const int onboarding_1 = 2131231809;
			
			public const int onboarding_2 = 2131231810;
			
			public const int onboarding_2_noloyalty = 2131231811;
			
			public const int onboarding_3 = 2131231812;
			
			public const int onboarding_4 = 2131231813;
			
			public const int onboarding_5 = 2131231814;
			
			public const int Onboarding_LuckyDrawBanner = 2131231815;
			
			public const int Onboarding_LuckyDrawBannerImage = 2131231816;
			
			public const int OnlinePurchaseLimitCheck = 2131231817;
			
			public const int OnlinePurchaseLimits = 2131231818;
			
			public const int OnlinePurchaseLimitUnCheck = 2131231819;
			
			public const int operator_five = 2131231820;
			
			public const int operator_five_etisalat = 2131231821;
			
			public const int operator_hello = 2131231822;
			
			public const int operator_hello_du = 2131231823;
			
			public const int other_card = 2131231824;
			
			public const int Other_CardNumber = 2131231825;
			
			public const int Other_SecurityCode = 2131231826;
			
			public const int password_updates = 2131231827;
			
			public const int pause = 2131231828;
			
			public const int payslips_empty = 2131231829;
			
			public const int person = 2131231830;
			
			public const int phone = 2131231831;
			
			public const int phones = 2131231833;
			
			public const int phone_ordersuccess = 2131231832;
			
			public const int PinReveal_BlackCard_V1 = 2131231834;
			
			public const int PinReveal_BlackCard_V2 = 2131231835;
			
			public const int PinReveal_BlueCard = 2131231836;
			
			public const int PinReveal_OtherCard = 2131231837;
			
			public const int pinreveal_tryagain = 2131231838;
			
			public const int plus = 2131231839;
			
			public const int plus_icon = 2131231840;
			
			public const int press_red_button = 2131231841;
			
			public const int profile_add_email = 2131231842;
			
			public const int profile_contact_us = 2131231843;
			
			public const int profile_emiratesid_missing = 2131231844;
			
			public const int profile_emiratesid_validating = 2131231845;
			
			public const int profile_help = 2131231846;
			
			public const int profile_manage_subscriptions = 2131231847;
			
			public const int profile_payslips = 2131231848;
			
			public const int profile_update_mobile_number = 2131231849;
			
			public const int PurchaseLimitCard = 2131231850;
			
			public const int PurchaseLimitOTP = 2131231851;
			
			public const int PurchaseLimmitPassword = 2131231852;
			
			public const int quickaction_showmore_background = 2131231853;
			
			public const int rak_insurance_red_logo = 2131231854;
			
			public const int reason_notselected = 2131231855;
			
			public const int reason_selected = 2131231856;
			
			public const int recharge_amount_cell_background = 2131231857;
			
			public const int recharge_amount_cell_background_selected = 2131231858;
			
			public const int recharge_amount_popular_badge_background = 2131231859;
			
			public const int recharge_cell_international = 2131231860;
			
			public const int recharge_cell_international_calling_cards = 2131231861;
			
			public const int recharge_cell_local = 2131231862;
			
			public const int recharge_cell_virgin_calling_cards = 2131231863;
			
			public const int recharge_failed = 2131231864;
			
			public const int recharge_history_green_label = 2131231865;
			
			public const int recharge_history_grey_label = 2131231866;
			
			public const int recharge_history_pending_label = 2131231867;
			
			public const int recharge_history_red_label = 2131231868;
			
			public const int recharge_history_status_green_background = 2131231869;
			
			public const int recharge_history_status_grey_background = 2131231870;
			
			public const int recharge_history_status_red_background = 2131231871;
			
			public const int recharge_history_status_yellow_background = 2131231872;
			
			public const int recharge_international_background = 2131231873;
			
			public const int recharge_international_person = 2131231874;
			
			public const int recharge_local_background = 2131231875;
			
			public const int recharge_local_person = 2131231876;
			
			public const int recharge_no_history = 2131231877;
			
			public const int recharge_number_circle_background = 2131231878;
			
			public const int recharge_selectbundle = 2131231879;
			
			public const int recharge_successful = 2131231880;
			
			public const int rectangle_mr_summary = 2131231881;
			
			public const int redmi_note11pro = 2131231885;
			
			public const int red_border_edittext = 2131231882;
			
			public const int red_button = 2131231883;
			
			public const int red_cross_mark = 2131231884;
			
			public const int referral_dashboardimage = 2131231886;
			
			public const int referral_giftdisabled = 2131231887;
			
			public const int referral_giftimage = 2131231888;
			
			public const int referral_handimage = 2131231889;
			
			public const int referral_persondisabled = 2131231890;
			
			public const int referral_playbutton = 2131231891;
			
			public const int referralprogram_card_invite = 2131231892;
			
			public const int referralprogram_complete = 2131231893;
			
			public const int referralprogram_incomplete = 2131231894;
			
			public const int referralprogram_invite = 2131231895;
			
			public const int referralprogram_money = 2131231896;
			
			public const int referralprogram_rounded_circle = 2131231897;
			
			public const int referred = 2131231898;
			
			public const int remember_secret_answer = 2131231899;
			
			public const int repeat = 2131231900;
			
			public const int replay = 2131231901;
			
			public const int request_leave = 2131231902;
			
			public const int ribbon_red = 2131231903;
			
			public const int rmt_pending = 2131231904;
			
			public const int rounded_rectangle_black_4 = 2131231905;
			
			public const int rounded_rectangle_blue = 2131231906;
			
			public const int rounded_rectangle_blue_16 = 2131231907;
			
			public const int rounded_rectangle_blue_button = 2131231908;
			
			public const int rounded_rectangle_blue_out = 2131231909;
			
			public const int rounded_rectangle_bnpl_info = 2131231910;
			
			public const int rounded_rectangle_c3blue_16 = 2131231911;
			
			public const int rounded_rectangle_c3blue_8_gradient = 2131231912;
			
			public const int rounded_rectangle_cardrenewal = 2131231913;
			
			public const int rounded_rectangle_darkred = 2131231914;
			
			public const int rounded_rectangle_gold_8 = 2131231915;
			
			public const int rounded_rectangle_gray_24 = 2131231916;
			
			public const int rounded_rectangle_green = 2131231917;
			
			public const int rounded_rectangle_green_withborder = 2131231918;
			
			public const int rounded_rectangle_grey = 2131231919;
			
			public const int rounded_rectangle_grey_32 = 2131231920;
			
			public const int rounded_rectangle_iloe_16 = 2131231921;
			
			public const int rounded_rectangle_iloe_green = 2131231922;
			
			public const int rounded_rectangle_iloe_green_16 = 2131231923;
			
			public const int rounded_rectangle_iloe_overdue_16 = 2131231924;
			
			public const int rounded_rectangle_iloe_red = 2131231925;
			
			public const int rounded_rectangle_iloe_status_info = 2131231926;
			
			public const int rounded_rectangle_iloe_summary_vat = 2131231927;
			
			public const int rounded_rectangle_iloe_upcoming_16 = 2131231928;
			
			public const int rounded_rectangle_iloe_yellow = 2131231929;
			
			public const int rounded_rectangle_mtreceivetransferfee = 2131231930;
			
			public const int rounded_rectangle_phonelist_background = 2131231933;
			
			public const int rounded_rectangle_mtsendtransferfee = 2131231931;
			
			public const int rounded_rectangle_mttransferfeegreen = 2131231932;
			
			public const int rounded_rectangle_purple_16 = 2131231934;
			
			public const int rounded_rectangle_red = 2131231935;
			
			public const int rounded_rectangle_red_5_border = 2131231936;
			
			public const int rounded_rectangle_red_8 = 2131231937;
			
			public const int rounded_rectangle_referralprogram_card = 2131231938;
			
			public const int rounded_rectangle_sa_blue = 2131231939;
			
			public const int rounded_rectangle_skyblue = 2131231940;
			
			public const int rounded_rectangle_transferbanner = 2131231941;
			
			public const int rounded_rectangle_transfercharge = 2131231942;
			
			public const int rounded_rectangle_transferchargephillipines = 2131231943;
			
			public const int rounded_rectangle_transparent = 2131231944;
			
			public const int rounded_rectangle_transparent_16 = 2131231945;
			
			public const int rounded_rectangle_transparent_16_with_borders = 2131231946;
			
			public const int rounded_rectangle_whitebg_gray_border = 2131231952;
			
			public const int rounded_rectangle_white_12 = 2131231947;
			
			public const int rounded_rectangle_white_12_with_grayborder = 2131231948;
			
			public const int rounded_rectangle_white_16 = 2131231949;
			
			public const int rounded_rectangle_white_8 = 2131231950;
			
			public const int rounded_rectangle_white_8_withborder = 2131231951;
			
			public const int rounded_rectangle_winiphone = 2131231953;
			
			public const int rounded_salaryadvancerectangle_red = 2131231954;
			
			public const int rounded_white_rectangle_transparent = 2131231955;
			
			public const int rounded_white_transparent_12 = 2131231956;
			
			public const int rounded_white_transparent_8 = 2131231957;
			
			public const int rounded_white_transparent_rectangle_16 = 2131231958;
			
			public const int salaryadvance_check_approved = 2131231959;
			
			public const int salaryadvance_check_denied = 2131231960;
			
			public const int salaryadvance_cta_background = 2131231961;
			
			public const int salaryadvance_download_receipt = 2131231962;
			
			public const int salaryadvance_eligibilitycheck = 2131231963;
			
			public const int salaryadvance_ineligible_repeatedloans = 2131231964;
			
			public const int salaryadvance_legal = 2131231965;
			
			public const int salaryadvance_success = 2131231966;
			
			public const int salaryadvance_summary_info = 2131231967;
			
			public const int salaryadvance_tutorial_hand = 2131231968;
			
			public const int scan_id = 2131231969;
			
			public const int search = 2131231970;
			
			public const int security_code = 2131231971;
			
			public const int SecurityCode = 2131231974;
			
			public const int security_sms = 2131231972;
			
			public const int security_updates = 2131231973;
			
			public const int selectedlanguage = 2131231975;
			
			public const int selfie_ex_bad_1 = 2131231976;
			
			public const int selfie_ex_bad_2 = 2131231977;
			
			public const int selfie_ex_bad_3 = 2131231978;
			
			public const int selfie_ex_good = 2131231979;
			
			public const int sendreceive_amount_background = 2131231980;
			
			public const int sendreceive_amount_focused_background = 2131231981;
			
			public const int sendreceive_cell_background = 2131231982;
			
			public const int sendreceive_currency_background = 2131231983;
			
			public const int Separator = 2131231984;
			
			public const int share_new_icon = 2131231985;
			
			public const int shield_tick = 2131231986;
			
			public const int show_atm_pin_now = 2131231987;
			
			public const int signup_1 = 2131231988;
			
			public const int signup_2 = 2131231989;
			
			public const int signup_3 = 2131231990;
			
			public const int signup_4 = 2131231991;
			
			public const int signup_5 = 2131231992;
			
			public const int smsservices_sms = 2131231993;
			
			public const int speaker = 2131231994;
			
			public const int spinner_background = 2131231995;
			
			public const int splash_logo = 2131231996;
			
			public const int splash_screen = 2131231997;
			
			public const int subscription_active_background = 2131231998;
			
			public const int subscription_active_inherited_background = 2131231999;
			
			public const int subscription_balance_enquiry = 2131232000;
			
			public const int subscription_cell_background = 2131232001;
			
			public const int subscription_salary_alert = 2131232002;
			
			public const int subscription_security_alerts = 2131232003;
			
			public const int tab_selector = 2131232004;
			
			public const int test_level_drawable = 2131232005;
			
			public const int tips_background = 2131232011;
			
			public const int tip_image_1 = 2131232006;
			
			public const int tip_image_2 = 2131232007;
			
			public const int tip_image_3 = 2131232008;
			
			public const int tip_image_4 = 2131232009;
			
			public const int tip_image_5 = 2131232010;
			
			public const int tooltip_audio_mute = 2131232012;
			
			public const int tooltip_audio_play = 2131232013;
			
			public const int tooltip_audio_unmute = 2131232014;
			
			public const int tooltip_background = 2131232015;
			
			public const int tooltip_cancel = 2131232016;
			
			public const int tooltip_frame_dark = 2131232017;
			
			public const int tooltip_frame_light = 2131232018;
			
			public const int tooltip_indicator_arrow = 2131232019;
			
			public const int transfer_yellow_background = 2131232020;
			
			public const int TransferChargeIndia = 2131232021;
			
			public const int TransferChargeNepal = 2131232022;
			
			public const int TransferChargePak = 2131232023;
			
			public const int transparent = 2131232024;
			
			public const int transparent_cell_red_border = 2131232025;
			
			public const int trash = 2131232026;
			
			public const int underline = 2131232027;
			
			public const int underline_error = 2131232028;
			
			public const int underline_white = 2131232029;
			
			public const int UnLockIcon = 2131232030;
			
			public const int unselectedlanguage = 2131232031;
			
			public const int user_profile_alert = 2131232033;
			
			public const int update_emirates = 2131232032;
			
			public const int user_profile_id_photo_front = 2131232034;
			
			public const int user_profile_lence = 2131232035;
			
			public const int video_cancel = 2131232036;
			
			public const int view = 2131232037;
			
			public const int wallet = 2131232038;
			
			public const int warning = 2131232039;
			
			public const int warning_iloe = 2131232040;
			
			public const int whastsapp_contact_background = 2131232041;
			
			public const int whatsapp_contact_us = 2131232042;
			
			public const int whatsapp_conversation = 2131232043;
			
			public const int whatsapp_icon = 2131232044;
			
			public const int whatsapp_tick = 2131232045;
			
			public const int whatsapp_white = 2131232046;
			
			public const int white_cell_red_border = 2131232047;
			
			public const int white_circle = 2131232048;
			
			public const int x_red = 2131232049;
			
			public const int yellow_circle = 2131232050;
			
			public const int yellow_margin_background = 2131232051;
			
			public const int zero_drawable = 2131232052;
			
			public const int Help_emiratesId_0 = 2131232053;
			public const int Help_emiratesId_1 = 2131232054;
			public const int Help_emiratesId_2 = 2131232055;
			public const int Help_emiratesId_3 = 2131232056;
			public const int Help_emiratesId_4 = 2131232057;
			public const int ILOE_BlueSquareOutlineWhiteFill = 2131232058;
			public const int ILOE_GreySquareOutlineWhiteFill = 2131232059;
			public const int IqamaINDGI2 = 2131232060;
			public const int IqamaNPLGI2 = 2131232061;
			public const int IqamaPKGI2 = 2131232062;
			public const int Leaves = 2131232063;
			public const int SignUp_card_black = 2131232064;
			public const int SignUp_card_blue = 2131232065;
			public const int SignUp_card_other = 2131232066;
			public const int UpdateIcon = 2131232067;
			public const int Update_SMS_Migration_image = 2131232068;
			public const int active_ingredient = 2131232069;
			public const int air_card_canto_teal = 2131232070;
			public const int air_card_copper = 2131232071;
			public const int air_card_gold = 2131232072;
			public const int air_card_navi_mint = 2131232073;
			public const int amount_checking_ic = 2131232074;
			public const int amount_unselected_cell_background = 2131232075;
			public const int approved_status_background = 2131232076;
			public const int arrow = 2131232077;
			public const int arrow_back = 2131232078;
			public const int arrow_down_outline = 2131232079;
			public const int arrow_next = 2131232080;
			public const int arrow_up_outline = 2131232081;
			public const int back_icon = 2131232082;
			public const int background_leaverequest_listitem_balance = 2131232083;
			public const int background_rectangle_c3_separator = 2131232084;
			public const int background_rectangle_c3_separator_outline = 2131232085;
			public const int background_rounded_corners_mango = 2131232086;
			public const int background_rounded_corners_stroke_mango = 2131232087;
			public const int background_solid_whiteish_grey_rounded_corners = 2131232088;
			public const int background_status_layout_approved = 2131232089;
			public const int background_status_layout_pending = 2131232090;
			public const int background_status_layout_rejected = 2131232091;
			public const int bank_account_icon = 2131232092;
			public const int banks = 2131232093;
			public const int banner_background = 2131232094;
			public const int beneficiary_empty_state_ic = 2131232095;
			public const int bg_badge_status_default_paid = 2131232096;
			public const int bg_badge_status_overdue = 2131232097;
			public const int bg_badge_status_paid = 2131232098;
			public const int bg_badge_status_upcoming = 2131232099;
			public const int bg_instructions_container_layout = 2131232100;
			public const int bg_mandatory_reason_layout = 2131232101;
			public const int border_orange = 2131232102;
			public const int border_red = 2131232103;
			public const int bordered_background_white_cue_pb = 2131232104;
			public const int bordered_sendamount_edittext = 2131232105;
			public const int bordered_sendamount_edittext_focused = 2131232106;
			public const int borders_language_cell = 2131232107;
			public const int borders_language_cell_selected = 2131232108;
			public const int bottom_border = 2131232109;
			public const int bottom_border_selected = 2131232110;
			public const int bottom_navigation_payslips_unselected = 2131232111;
			public const int btn_epidemic_readmore_yellow = 2131232112;
			public const int btn_rounded_grey = 2131232113;
			public const int button_back_blue = 2131232114;
			public const int button_back_white = 2131232115;
			public const int c3_bg_input_error = 2131232116;
			public const int c3_bg_input_normal = 2131232117;
			public const int c3_check_active = 2131232118;
			public const int c3_iav_logo = 2131232119;
			public const int c3_logo = 2131232120;
			public const int c3_logo_white = 2131232121;
			public const int c3plus_value_props_life_insurance = 2131232122;
			public const int calender = 2131232123;
			public const int calenderattact = 2131232124;
			public const int card_black = 2131232125;
			public const int card_black_code = 2131232126;
			public const int card_debit_overlimited = 2131232127;
			public const int card_debit_overlimited_code = 2131232128;
			public const int card_eye_icon = 2131232129;
			public const int card_lock_icon = 2131232130;
			public const int card_locked_icon = 2131232131;
			public const int card_round_top_rounded_bottom_gradient_background = 2131232132;
			public const int card_transaction_receipt_icon = 2131232133;
			public const int card_white = 2131232134;
			public const int card_white_code = 2131232135;
			public const int cardbannerc3 = 2131232136;
			public const int channel_referral = 2131232137;
			public const int check_mark_purple = 2131232138;
			public const int content_bg_shape_bottom_rounded = 2131232139;
			public const int content_bg_shape_bottom_top_square = 2131232140;
			public const int content_bg_shape_semi_rounded_top = 2131232141;
			public const int content_bg_shape_square = 2131232142;
			public const int criticalButtonIcon = 2131232143;
			public const int cross_1 = 2131232144;
			public const int dark_grey_smoothed_border_with_white_background = 2131232145;
			public const int db_virgin = 2131232146;
			public const int default_bank_logo = 2131232147;
			public const int default_creditcard_face_icon = 2131232148;
			public const int default_user = 2131232149;
			public const int denied_status_background = 2131232150;
			public const int digi_oblong = 2131232151;
			public const int digi_pastila = 2131232152;
			public const int divider_drawable = 2131232153;
			public const int divider_transfer_list_item = 2131232154;
			public const int divider_white = 2131232155;
			public const int drararix_plus_background_layer_1 = 2131232156;
			public const int dropdown_24 = 2131232157;
			public const int error_border = 2131232158;
			public const int ewa_congratulations_bg = 2131232159;
			public const int ewa_eligibility_check_negative = 2131232160;
			public const int ewa_eligibility_check_waiting = 2131232161;
			public const int exrchange_redbtn = 2131232162;
			public const int failed_clear = 2131232163;
			public const int failed_status_background = 2131232164;
			public const int flag_uae_24 = 2131232165;
			public const int forward_ic = 2131232166;
			public const int gif_mt_guided_walkthrough_cta = 2131232167;
			public const int giftCircleDashboard = 2131232168;
			public const int go_next_ic = 2131232169;
			public const int gold_incentive_ticket_background = 2131232170;
			public const int golden_cup_icon = 2131232171;
			public const int help_white_animated = 2131232172;
			public const int highlight_step = 2131232173;
			public const int ic_arrow_down = 2131232174;
			public const int ic_arrow_left = 2131232175;
			public const int ic_arrow_left_active = 2131232176;
			public const int ic_arrow_right = 2131232177;
			public const int ic_bank = 2131232178;
			public const int ic_bank_building = 2131232179;
			public const int ic_bill_checking_ellipse = 2131232180;
			public const int ic_bullet_point = 2131232181;
			public const int ic_cameraoverlay_idcard = 2131232182;
			public const int ic_cameraoverlay_passport = 2131232183;
			public const int ic_card_hand = 2131232184;
			public const int ic_card_unblocked = 2131232185;
			public const int ic_cash = 2131232186;
			public const int ic_cash_in_office = 2131232187;
			public const int ic_chatimage = 2131232188;
			public const int ic_check_outline = 2131232189;
			public const int ic_checkmark = 2131232190;
			public const int ic_chevron_big_right_white = 2131232191;
			public const int ic_chevron_right_new = 2131232192;
			public const int ic_clock = 2131232193;
			public const int ic_corporate_icon = 2131232194;
			public const int ic_cost_of_living_adjustments = 2131232195;
			public const int ic_credit_insurance = 2131232196;
			public const int ic_default_bank = 2131232197;
			public const int ic_diamond_1_bonus = 2131232198;
			public const int ic_donation_thankyou_success = 2131232199;
			public const int ic_drararix_lucky_draw_cash = 2131232200;
			public const int ic_drararix_lucky_draw_coin = 2131232201;
			public const int ic_email_orange = 2131232202;
			public const int ic_eye_hide = 2131232203;
			public const int ic_face = 2131232204;
			public const int ic_fingerprint = 2131232205;
			public const int ic_flaggy_reversed = 2131232206;
			public const int ic_flaggy_thinking = 2131232207;
			public const int ic_frozenbackgroundimage = 2131232208;
			public const int ic_golden_crown = 2131232209;
			public const int ic_help = 2131232210;
			public const int ic_help_icon = 2131232211;
			public const int ic_id_back_big = 2131232212;
			public const int ic_id_big = 2131232213;
			public const int ic_id_front_big = 2131232214;
			public const int ic_il_payment_failed = 2131232215;
			public const int ic_il_payment_successful = 2131232216;
			public const int ic_info_black = 2131232217;
			public const int ic_info_blue = 2131232218;
			public const int ic_key = 2131232219;
			public const int ic_leave_request_empty = 2131232220;
			public const int ic_leaverequest_annualleave = 2131232221;
			public const int ic_leaverequest_sickleave = 2131232222;
			public const int ic_life_insurance = 2131232223;
			public const int ic_location_pin = 2131232224;
			public const int ic_lock_background = 2131232225;
			public const int ic_lucky_draw_banner = 2131232226;
			public const int ic_mobile_transfer = 2131232227;
			public const int ic_mt_status_icon_failed = 2131232228;
			public const int ic_mt_status_icon_pending = 2131232229;
			public const int ic_mt_status_icon_returned = 2131232230;
			public const int ic_mt_status_icon_start = 2131232231;
			public const int ic_mt_status_icon_successful = 2131232232;
			public const int ic_mystery_gift = 2131232233;
			public const int ic_nominee_help_icon = 2131232234;
			public const int ic_operate = 2131232235;
			public const int ic_passport = 2131232236;
			public const int ic_passport_big = 2131232237;
			public const int ic_payslips_not_subscribed = 2131232238;
			public const int ic_profile_setting_address = 2131232239;
			public const int ic_profile_setting_delete_account = 2131232240;
			public const int ic_profile_setting_details = 2131232241;
			public const int ic_profile_setting_details_emirates_id = 2131232242;
			public const int ic_profile_setting_device_information = 2131232243;
			public const int ic_profile_setting_face_id = 2131232244;
			public const int ic_profile_setting_language = 2131232245;
			public const int ic_profile_setting_nationality = 2131232246;
			public const int ic_profile_setting_network_fees_rate = 2131232247;
			public const int ic_profile_setting_notification = 2131232248;
			public const int ic_profile_setting_password = 2131232249;
			public const int ic_profile_setting_preferred_currency = 2131232250;
			public const int ic_profile_setting_primary_email_address = 2131232251;
			public const int ic_profile_setting_rate_network_fees = 2131232252;
			public const int ic_profile_setting_session = 2131232253;
			public const int ic_profile_setting_tier_details = 2131232254;
			public const int ic_question_mark = 2131232255;
			public const int ic_question_mark_holded = 2131232256;
			public const int ic_radio_btn_off = 2131232257;
			public const int ic_radio_btn_on = 2131232258;
			public const int ic_radiobutton_active = 2131232259;
			public const int ic_radiobutton_empty = 2131232260;
			public const int ic_referral_program = 2131232261;
			public const int ic_right_arrow = 2131232262;
			public const int ic_right_grey_chevron = 2131232263;
			public const int ic_sad_face = 2131232264;
			public const int ic_sms = 2131232265;
			public const int ic_smssecurity_migration_cancel = 2131232266;
			public const int ic_sound = 2131232267;
			public const int ic_speaker_disable = 2131232268;
			public const int ic_statement_orange = 2131232269;
			public const int ic_success_green_circled = 2131232270;
			public const int ic_success_line = 2131232271;
			public const int ic_tick_24dp = 2131232272;
			public const int ic_tick_grey_24dp = 2131232273;
			public const int ic_tip_certificate = 2131232274;
			public const int ic_tip_gift = 2131232275;
			public const int ic_tip_hands = 2131232276;
			public const int ic_tip_no = 2131232277;
			public const int ic_tip_okay = 2131232278;
			public const int ic_tooltip_audio_replay_icon_24dp = 2131232279;
			public const int ic_tooltip_close_icon_24dp = 2131232280;
			public const int ic_tooltip_mute_icon_24dp = 2131232281;
			public const int ic_tooltip_pointer_black_icon_24dp = 2131232282;
			public const int ic_tooltip_unmute_icon_24dp = 2131232283;
			public const int ic_trasnportation = 2131232284;
			public const int ic_video = 2131232285;
			public const int ic_video_pause = 2131232286;
			public const int ic_video_play = 2131232287;
			public const int ic_warning = 2131232288;
			public const int ic_warning_absolute = 2131232289;
			public const int ic_warning_alert = 2131232290;
			public const int ic_warning_red = 2131232291;
			public const int ico_download_white = 2131232292;
			public const int icon_check = 2131232293;
			public const int icon_check_blue = 2131232294;
			public const int icon_congratulations_parachute = 2131232295;
			public const int icon_download = 2131232296;
			public const int icon_drawer_international_money_transfer = 2131232297;
			public const int icon_drawer_local_money_transfer = 2131232298;
			public const int icon_error_circle_red = 2131232299;
			public const int icon_hint_pointer_purple = 2131232300;
			public const int icon_info = 2131232301;
			public const int icon_info_gradient_42 = 2131232302;
			public const int icon_loader = 2131232303;
			public const int icon_lockbox_no_functional = 2131232304;
			public const int icon_navigation_arrow_forward_black_small = 2131232305;
			public const int icon_pending_circle_box = 2131232306;
			public const int icon_policy_success = 2131232307;
			public const int icon_reload = 2131232308;
			public const int icon_search = 2131232309;
			public const int icon_speaker = 2131232310;
			public const int icon_stop = 2131232311;
			public const int iconcirclepageindicatoroff = 2131232312;
			public const int iconcirclepageindicatoron = 2131232313;
			public const int il_payment_status_background = 2131232314;
			public const int image_example_id = 2131232315;
			public const int image_example_passport = 2131232316;
			public const int image_user_with_id = 2131232317;
			public const int image_user_without_id = 2131232318;
			public const int imagecard_sendmoney_2x = 2131232319;
			public const int img_biller_top = 2131232320;
			public const int img_try_again = 2131232321;
			public const int img_unsubscribe_error = 2131232322;
			public const int img_unsubscribe_failed = 2131232323;
			public const int img_unsubscribe_success = 2131232324;
			public const int imgatc = 2131232325;
			public const int inactive_ingredient = 2131232326;
			public const int input_editbox_state_active = 2131232327;
			public const int input_editbox_state_default = 2131232328;
			public const int input_editbox_state_error = 2131232329;
			public const int introduction_page_sign_up_1 = 2131232330;
			public const int introduction_page_sign_up_3 = 2131232331;
			public const int introduction_page_sign_up_4 = 2131232332;
			public const int introduction_page_sign_up_5 = 2131232333;
			public const int life_insurance_bullet_points_check = 2131232334;
			public const int life_insurance_detail = 2131232335;
			public const int light_green_rounded = 2131232336;
			public const int light_orange_rounded = 2131232337;
			public const int light_red_rounded = 2131232338;
			public const int list_rounded_ripple_with_border = 2131232339;
			public const int loader_gif = 2131232340;
			public const int logo_transfer_wu = 2131232341;
			public const int loyalty_count_layout_background_active = 2131232342;
			public const int loyalty_count_layout_background_inactive = 2131232343;
			public const int loyalty_icon_check = 2131232344;
			public const int loyalty_icon_first_transfer_free = 2131232345;
			public const int loyalty_icon_first_transfer_free_no_text = 2131232346;
			public const int loyalty_icon_question_mark = 2131232347;
			public const int loyalty_icon_transfer_not_free = 2131232348;
			public const int main_btn_active = 2131232349;
			public const int main_tint_btn_next = 2131232350;
			public const int minus = 2131232351;
			public const int mipmap_ilo_error_img = 2131232352;
			public const int mipmap_ilo_warning_img = 2131232353;
			public const int mmdd_ic_deposit_account = 2131232354;
			public const int money_transfer_pending_status_badge_background = 2131232355;
			public const int money_transfer_rate_gray_layout_bg = 2131232356;
			public const int money_transfer_rate_gray_layout_bg_light = 2131232357;
			public const int money_transfer_rate_layout_bg = 2131232358;
			public const int money_transfer_reversed_status_badge_background = 2131232359;
			public const int money_transfer_successful_status_badge_background = 2131232360;
			public const int mt_status_failed_drawable = 2131232361;
			public const int mt_status_pending_drawable = 2131232362;
			public const int mt_status_reversed_drawable = 2131232363;
			public const int mt_status_started_drawable = 2131232364;
			public const int mt_status_successful_drawable = 2131232365;
			public const int nepalnation = 2131232366;
			public const int nol_icon = 2131232367;
			public const int not_selected_with_border = 2131232368;
			public const int ob1_exh = 2131232369;
			public const int onboarding_image_2 = 2131232370;
			public const int onboarding_image_2_exhouse = 2131232371;
			public const int onboarding_image_2_noloyalty = 2131232372;
			public const int onboarding_image_3_exhouse = 2131232373;
			public const int onboarding_image_4_exhouse = 2131232374;
			public const int onboarding_image_5 = 2131232375;
			public const int orange_oblong = 2131232376;
			public const int orange_pastila = 2131232377;
			public const int order_successful = 2131232378;
			public const int p_5_c_19_r_4_rmns = 2131232379;
			public const int paknationmsg = 2131232380;
			public const int payslips_icon = 2131232381;
			public const int pencil_icon = 2131232382;
			public const int pending_status_background = 2131232383;
			public const int phone_card_btn = 2131232384;
			public const int phone_image = 2131232385;
			public const int photo_back = 2131232386;
			public const int photo_id = 2131232387;
			public const int photo_passport = 2131232388;
			public const int photo_selfie_example = 2131232389;
			public const int png_bank_transfer = 2131232390;
			public const int png_cash_pickup = 2131232391;
			public const int primary_blue_smoothed_white_border_background = 2131232392;
			public const int quavozo_logo_light = 2131232393;
			public const int quavozo_lucky_draw_icon = 2131232394;
			public const int question_mark = 2131232395;
			public const int radio_off = 2131232396;
			public const int radio_on = 2131232397;
			public const int reayt_bin = 2131232398;
			public const int reayt_instant_cash_pick_up = 2131232399;
			public const int reayt_rounded_send_money = 2131232400;
			public const int receive_money_tranfer_icon = 2131232401;
			public const int recyclerview_divider_line = 2131232402;
			public const int removeicon = 2131232403;
			public const int right_arrow = 2131232404;
			public const int rmt_missing = 2131232405;
			public const int round_tick = 2131232406;
			public const int rounded_background_white = 2131232407;
			public const int rounded_bank_logo = 2131232408;
			public const int rounded_box_background_lightblue = 2131232409;
			public const int rounded_box_backround_cyan = 2131232410;
			public const int rounded_card_light_d002 = 2131232411;
			public const int rounded_cash_pickup_logo = 2131232412;
			public const int rounded_corners_darker_grey = 2131232413;
			public const int rounded_corners_selected_donation_background = 2131232414;
			public const int rounded_corners_unselected_donation_background = 2131232415;
			public const int rounded_mobile_recharge_main_fragment_active_indicator = 2131232416;
			public const int rounded_mobile_recharge_main_fragment_inactive_indicator = 2131232417;
			public const int rounded_rect_foreground_bg = 2131232418;
			public const int rounded_rect_primary_bg = 2131232419;
			public const int rounded_rect_success_bg = 2131232420;
			public const int sa_ic_amount_background_white_with_red_stroke_rounded = 2131232421;
			public const int sa_ic_highland_gray_rounded_8 = 2131232422;
			public const int sa_ic_white_rounded_with_highland_gray_stroke_8 = 2131232423;
			public const int salary_advance_approved = 2131232424;
			public const int salary_advance_denied = 2131232425;
			public const int salaryadvanceloan_notallowed = 2131232426;
			public const int separator_horizontal_light_blue_cerulean = 2131232427;
			public const int separatorbluelinegray = 2131232428;
			public const int service_unknown_ic = 2131232429;
			public const int showcase_circle_border_padded = 2131232430;
			public const int showcase_thin_border = 2131232431;
			public const int simpleRightArrow = 2131232432;
			public const int statements_icon = 2131232433;
			public const int status_bg = 2131232434;
			public const int status_details_pending_background = 2131232435;
			public const int status_details_reversed_background = 2131232436;
			public const int status_failed_bg = 2131232437;
			public const int status_pending_bg = 2131232438;
			public const int status_rounded_green = 2131232439;
			public const int status_rounded_orange = 2131232440;
			public const int status_rounded_red = 2131232441;
			public const int stroke_1_grey_stocks_fill_white = 2131232442;
			public const int structure_loading_spinner = 2131232443;
			public const int subscription_benefits = 2131232444;
			public const int subscription_savings = 2131232445;
			public const int subscription_travel = 2131232446;
			public const int success_congratulations = 2131232447;
			public const int svg_emirates_id_missing = 2131232448;
			public const int svg_emirates_id_pending = 2131232449;
			public const int synotia = 2131232450;
			public const int tab_deselected = 2131232451;
			public const int tab_selected = 2131232452;
			public const int toggle_button_off = 2131232453;
			public const int toggle_button_on = 2131232454;
			public const int toolbar_bg_active = 2131232455;
			public const int toolbar_chatbtnbg_unactive = 2131232456;
			public const int tooltip_layout_shadow_background = 2131232457;
			public const int travisaisa_btn = 2131232458;
			public const int try_again_icon = 2131232459;
			public const int tutorial_help_icon_moneytransfer = 2131232460;
			public const int underline_blue = 2131232461;
			public const int underline_edit_text = 2131232462;
			public const int underline_edit_text_inverse = 2131232463;
			public const int user_eye = 2131232464;
			public const int wallet_icon = 2131232465;
			public const int white_1_shape = 2131232466;
			public const int white_2_shape = 2131232467;
			public const int white_3_shape = 2131232468;
			public const int white_4_shape = 2131232469;
			public const int white_5_shape = 2131232470;
			public const int white_border_white = 2131232471;
			public const int white_card_iphone_xr_nol = 2131232472;
			public const int white_circle_shadow = 2131232473;
			public const int yallosa_btn = 2131232474;
		}
	}
}
