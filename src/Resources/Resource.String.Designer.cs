#pragma warning disable 1591

namespace CysaVel {
	
	
	public partial class Resource {
		
		public partial class String {
			
			// aapt resource value: 0x7f130183
			public const int _unknow_datetime = 2131952003;
			
			// aapt resource value: 0x7f130000
			public const int abc_action_bar_home_description = 2131951616;
			
			// aapt resource value: 0x7f130001
			public const int abc_action_bar_up_description = 2131951617;
			
			// aapt resource value: 0x7f130002
			public const int abc_action_menu_overflow_description = 2131951618;
			
			// aapt resource value: 0x7f130003
			public const int abc_action_mode_done = 2131951619;
			
			// aapt resource value: 0x7f130005
			public const int abc_activitychooserview_choose_application = 2131951621;
			
			// aapt resource value: 0x7f130004
			public const int abc_activity_chooser_view_see_all = 2131951620;
			
			// aapt resource value: 0x7f130006
			public const int abc_capital_off = 2131951622;
			
			// aapt resource value: 0x7f130007
			public const int abc_capital_on = 2131951623;
			
			// aapt resource value: 0x7f130008
			public const int abc_menu_alt_shortcut_label = 2131951624;
			
			// aapt resource value: 0x7f130009
			public const int abc_menu_ctrl_shortcut_label = 2131951625;
			
			// aapt resource value: 0x7f13000a
			public const int abc_menu_delete_shortcut_label = 2131951626;
			
			// aapt resource value: 0x7f13000b
			public const int abc_menu_enter_shortcut_label = 2131951627;
			
			// aapt resource value: 0x7f13000c
			public const int abc_menu_function_shortcut_label = 2131951628;
			
			// aapt resource value: 0x7f13000d
			public const int abc_menu_meta_shortcut_label = 2131951629;
			
			// aapt resource value: 0x7f13000e
			public const int abc_menu_shift_shortcut_label = 2131951630;
			
			// aapt resource value: 0x7f13000f
			public const int abc_menu_space_shortcut_label = 2131951631;
			
			// aapt resource value: 0x7f130010
			public const int abc_menu_sym_shortcut_label = 2131951632;
			
			// aapt resource value: 0x7f130011
			public const int abc_prepend_shortcut_label = 2131951633;
			
			// aapt resource value: 0x7f130013
			public const int abc_searchview_description_clear = 2131951635;
			
			// aapt resource value: 0x7f130014
			public const int abc_searchview_description_query = 2131951636;
			
			// aapt resource value: 0x7f130015
			public const int abc_searchview_description_search = 2131951637;
			
			// aapt resource value: 0x7f130016
			public const int abc_searchview_description_submit = 2131951638;
			
			// aapt resource value: 0x7f130017
			public const int abc_searchview_description_voice = 2131951639;
			
			// aapt resource value: 0x7f130012
			public const int abc_search_hint = 2131951634;
			
			// aapt resource value: 0x7f130018
			public const int abc_shareactionprovider_share_with = 2131951640;
			
			// aapt resource value: 0x7f130019
			public const int abc_shareactionprovider_share_with_application = 2131951641;
			
			// aapt resource value: 0x7f13001a
			public const int abc_toolbar_collapse_description = 2131951642;
			
			// aapt resource value: 0x7f13001b
			public const int action_settings = 2131951643;
			
			// aapt resource value: 0x7f13001c
			public const int androidx_startup = 2131951644;
			
			// aapt resource value: 0x7f130024
			public const int cyvolin_site = 2131951652;
			
			// aapt resource value: 0x7f13001d
			public const int anime_anonce = 2131951645;
			
			// aapt resource value: 0x7f13001e
			public const int anime_info_rating = 2131951646;
			
			// aapt resource value: 0x7f13001f
			public const int anime_info_type = 2131951647;
			
			// aapt resource value: 0x7f130020
			public const int anime_info_votes = 2131951648;
			
			// aapt resource value: 0x7f130021
			public const int anime_item_episode_text1 = 2131951649;
			
			// aapt resource value: 0x7f130022
			public const int anime_item_episode_text2 = 2131951650;
			
			// aapt resource value: 0x7f130023
			public const int anime_similar_year = 2131951651;
			
			// aapt resource value: 0x7f130027
			public const int appbar_scrolling_view_behavior = 2131951655;
			
			// aapt resource value: 0x7f130025
			public const int app_name = 2131951653;
			
			// aapt resource value: 0x7f130026
			public const int app_settings_label = 2131951654;
			
			// aapt resource value: 0x7f130028
			public const int auth = 2131951656;
			
			// aapt resource value: 0x7f130029
			public const int auth_long = 2131951657;
			
			// aapt resource value: 0x7f13002a
			public const int auth_text = 2131951658;
			
			// aapt resource value: 0x7f13002c
			public const int autorisation_bnt_text = 2131951660;
			
			// aapt resource value: 0x7f13002b
			public const int auto_hd = 2131951659;
			
			// aapt resource value: 0x7f13002f
			public const int bottomsheet_action_collapse = 2131951663;
			
			// aapt resource value: 0x7f130030
			public const int bottomsheet_action_expand = 2131951664;
			
			// aapt resource value: 0x7f130031
			public const int bottomsheet_action_expand_halfway = 2131951665;
			
			// aapt resource value: 0x7f130032
			public const int bottomsheet_drag_handle_clicked = 2131951666;
			
			// aapt resource value: 0x7f130033
			public const int bottomsheet_drag_handle_content_description = 2131951667;
			
			// aapt resource value: 0x7f13002e
			public const int bottom_sheet_behavior = 2131951662;
			
			// aapt resource value: 0x7f13002d
			public const int bot_telega = 2131951661;
			
			// aapt resource value: 0x7f130034
			public const int btn_play = 2131951668;
			
			// aapt resource value: 0x7f130035
			public const int btn_play_disabled = 2131951669;
			
			// aapt resource value: 0x7f130036
			public const int btn_skip = 2131951670;
			
			// aapt resource value: 0x7f130037
			public const int catalog_all_genres = 2131951671;
			
			// aapt resource value: 0x7f130038
			public const int catalog_all_list = 2131951672;
			
			// aapt resource value: 0x7f130039
			public const int catalog_all_types = 2131951673;
			
			// aapt resource value: 0x7f13003a
			public const int catalog_all_years = 2131951674;
			
			// aapt resource value: 0x7f13003b
			public const int catalog_favorites = 2131951675;
			
			// aapt resource value: 0x7f13003c
			public const int catalog_ongoings = 2131951676;
			
			// aapt resource value: 0x7f13003d
			public const int catalog_search_placeholder = 2131951677;
			
			// aapt resource value: 0x7f13003e
			public const int catalog_title = 2131951678;
			
			// aapt resource value: 0x7f13003f
			public const int cats_title = 2131951679;
			
			// aapt resource value: 0x7f130040
			public const int channel_auth_codes_description = 2131951680;
			
			// aapt resource value: 0x7f130041
			public const int channel_auth_codes_name = 2131951681;
			
			// aapt resource value: 0x7f130042
			public const int channel_description = 2131951682;
			
			// aapt resource value: 0x7f130043
			public const int channel_name = 2131951683;
			
			// aapt resource value: 0x7f130044
			public const int channel_new_episodes_description = 2131951684;
			
			// aapt resource value: 0x7f130045
			public const int channel_new_episodes_name = 2131951685;
			
			// aapt resource value: 0x7f130046
			public const int character_counter_content_description = 2131951686;
			
			// aapt resource value: 0x7f130047
			public const int character_counter_overflowed_content_description = 2131951687;
			
			// aapt resource value: 0x7f130048
			public const int character_counter_pattern = 2131951688;
			
			// aapt resource value: 0x7f130049
			public const int clear_text_end_icon_content_description = 2131951689;
			
			// aapt resource value: 0x7f13004a
			public const int close_description = 2131951690;
			
			// aapt resource value: 0x7f13004b
			public const int common_google_play_services_enable_button = 2131951691;
			
			// aapt resource value: 0x7f13004c
			public const int common_google_play_services_enable_text = 2131951692;
			
			// aapt resource value: 0x7f13004d
			public const int common_google_play_services_enable_title = 2131951693;
			
			// aapt resource value: 0x7f13004e
			public const int common_google_play_services_install_button = 2131951694;
			
			// aapt resource value: 0x7f13004f
			public const int common_google_play_services_install_text = 2131951695;
			
			// aapt resource value: 0x7f130050
			public const int common_google_play_services_install_title = 2131951696;
			
			// aapt resource value: 0x7f130051
			public const int common_google_play_services_notification_channel_name = 2131951697;
			
			// aapt resource value: 0x7f130052
			public const int common_google_play_services_notification_ticker = 2131951698;
			
			// aapt resource value: 0x7f130053
			public const int common_google_play_services_unknown_issue = 2131951699;
			
			// aapt resource value: 0x7f130054
			public const int common_google_play_services_unsupported_text = 2131951700;
			
			// aapt resource value: 0x7f130055
			public const int common_google_play_services_update_button = 2131951701;
			
			// aapt resource value: 0x7f130056
			public const int common_google_play_services_update_text = 2131951702;
			
			// aapt resource value: 0x7f130057
			public const int common_google_play_services_update_title = 2131951703;
			
			// aapt resource value: 0x7f130058
			public const int common_google_play_services_updating_text = 2131951704;
			
			// aapt resource value: 0x7f130059
			public const int common_google_play_services_wear_update_text = 2131951705;
			
			// aapt resource value: 0x7f13005a
			public const int common_open_on_phone = 2131951706;
			
			// aapt resource value: 0x7f13005b
			public const int common_signin_button_text = 2131951707;
			
			// aapt resource value: 0x7f13005c
			public const int common_signin_button_text_long = 2131951708;
			
			// aapt resource value: 0x7f13005d
			public const int copy_toast_msg = 2131951709;
			
			// aapt resource value: 0x7f13005e
			public const int dashboard_anonces = 2131951710;
			
			// aapt resource value: 0x7f13005f
			public const int dashboard_favorites = 2131951711;
			
			// aapt resource value: 0x7f130060
			public const int dashboard_next_day = 2131951712;
			
			// aapt resource value: 0x7f130061
			public const int dashboard_ongoings = 2131951713;
			
			// aapt resource value: 0x7f130062
			public const int dashboard_show_all = 2131951714;
			
			// aapt resource value: 0x7f130063
			public const int dashboard_today = 2131951715;
			
			// aapt resource value: 0x7f130064
			public const int dashboard_today_all = 2131951716;
			
			// aapt resource value: 0x7f130065
			public const int dashboard_updates = 2131951717;
			
			// aapt resource value: 0x7f130066
			public const int default_notification_channel_id = 2131951718;
			
			// aapt resource value: 0x7f130067
			public const int default_web_client_id = 2131951719;
			
			// aapt resource value: 0x7f130068
			public const int description = 2131951720;
			
			// aapt resource value: 0x7f130069
			public const int director = 2131951721;
			
			// aapt resource value: 0x7f13006c
			public const int episodes = 2131951724;
			
			// aapt resource value: 0x7f13006a
			public const int episode_number = 2131951722;
			
			// aapt resource value: 0x7f13006b
			public const int episode_number_from = 2131951723;
			
			// aapt resource value: 0x7f13006d
			public const int error_a11y_label = 2131951725;
			
			// aapt resource value: 0x7f13006e
			public const int error_icon_content_description = 2131951726;
			
			// aapt resource value: 0x7f13006f
			public const int exit_app = 2131951727;
			
			// aapt resource value: 0x7f130070
			public const int exo_controls_cc_disabled_description = 2131951728;
			
			// aapt resource value: 0x7f130071
			public const int exo_controls_cc_enabled_description = 2131951729;
			
			// aapt resource value: 0x7f130072
			public const int exo_controls_custom_playback_speed = 2131951730;
			
			// aapt resource value: 0x7f130073
			public const int exo_controls_fastforward_description = 2131951731;
			
			// aapt resource value: 0x7f130074
			public const int exo_controls_fullscreen_enter_description = 2131951732;
			
			// aapt resource value: 0x7f130075
			public const int exo_controls_fullscreen_exit_description = 2131951733;
			
			// aapt resource value: 0x7f130076
			public const int exo_controls_hide = 2131951734;
			
			// aapt resource value: 0x7f130077
			public const int exo_controls_next_description = 2131951735;
			
			// aapt resource value: 0x7f130078
			public const int exo_controls_overflow_hide_description = 2131951736;
			
			// aapt resource value: 0x7f130079
			public const int exo_controls_overflow_show_description = 2131951737;
			
			// aapt resource value: 0x7f13007a
			public const int exo_controls_pause_description = 2131951738;
			
			// aapt resource value: 0x7f13007c
			public const int exo_controls_playback_speed = 2131951740;
			
			// aapt resource value: 0x7f13007b
			public const int exo_controls_play_description = 2131951739;
			
			// aapt resource value: 0x7f13007d
			public const int exo_controls_previous_description = 2131951741;
			
			// aapt resource value: 0x7f13007e
			public const int exo_controls_repeat_all_description = 2131951742;
			
			// aapt resource value: 0x7f13007f
			public const int exo_controls_repeat_off_description = 2131951743;
			
			// aapt resource value: 0x7f130080
			public const int exo_controls_repeat_one_description = 2131951744;
			
			// aapt resource value: 0x7f130081
			public const int exo_controls_rewind_description = 2131951745;
			
			// aapt resource value: 0x7f130082
			public const int exo_controls_seek_bar_description = 2131951746;
			
			// aapt resource value: 0x7f130083
			public const int exo_controls_settings_description = 2131951747;
			
			// aapt resource value: 0x7f130084
			public const int exo_controls_show = 2131951748;
			
			// aapt resource value: 0x7f130085
			public const int exo_controls_shuffle_off_description = 2131951749;
			
			// aapt resource value: 0x7f130086
			public const int exo_controls_shuffle_on_description = 2131951750;
			
			// aapt resource value: 0x7f130087
			public const int exo_controls_stop_description = 2131951751;
			
			// aapt resource value: 0x7f130088
			public const int exo_controls_time_placeholder = 2131951752;
			
			// aapt resource value: 0x7f130089
			public const int exo_controls_vr_description = 2131951753;
			
			// aapt resource value: 0x7f13008a
			public const int exo_download_completed = 2131951754;
			
			// aapt resource value: 0x7f13008b
			public const int exo_download_description = 2131951755;
			
			// aapt resource value: 0x7f13008c
			public const int exo_download_downloading = 2131951756;
			
			// aapt resource value: 0x7f13008d
			public const int exo_download_failed = 2131951757;
			
			// aapt resource value: 0x7f13008e
			public const int exo_download_notification_channel_name = 2131951758;
			
			// aapt resource value: 0x7f13008f
			public const int exo_download_paused = 2131951759;
			
			// aapt resource value: 0x7f130090
			public const int exo_download_paused_for_network = 2131951760;
			
			// aapt resource value: 0x7f130091
			public const int exo_download_paused_for_wifi = 2131951761;
			
			// aapt resource value: 0x7f130092
			public const int exo_download_removing = 2131951762;
			
			// aapt resource value: 0x7f130093
			public const int exo_item_list = 2131951763;
			
			// aapt resource value: 0x7f130094
			public const int exo_track_bitrate = 2131951764;
			
			// aapt resource value: 0x7f130095
			public const int exo_track_mono = 2131951765;
			
			// aapt resource value: 0x7f130096
			public const int exo_track_resolution = 2131951766;
			
			// aapt resource value: 0x7f130097
			public const int exo_track_role_alternate = 2131951767;
			
			// aapt resource value: 0x7f130098
			public const int exo_track_role_closed_captions = 2131951768;
			
			// aapt resource value: 0x7f130099
			public const int exo_track_role_commentary = 2131951769;
			
			// aapt resource value: 0x7f13009a
			public const int exo_track_role_supplementary = 2131951770;
			
			// aapt resource value: 0x7f13009b
			public const int exo_track_selection_auto = 2131951771;
			
			// aapt resource value: 0x7f13009c
			public const int exo_track_selection_none = 2131951772;
			
			// aapt resource value: 0x7f13009d
			public const int exo_track_selection_title_audio = 2131951773;
			
			// aapt resource value: 0x7f13009e
			public const int exo_track_selection_title_text = 2131951774;
			
			// aapt resource value: 0x7f13009f
			public const int exo_track_selection_title_video = 2131951775;
			
			// aapt resource value: 0x7f1300a0
			public const int exo_track_stereo = 2131951776;
			
			// aapt resource value: 0x7f1300a1
			public const int exo_track_surround = 2131951777;
			
			// aapt resource value: 0x7f1300a2
			public const int exo_track_surround_5_point_1 = 2131951778;
			
			// aapt resource value: 0x7f1300a3
			public const int exo_track_surround_7_point_1 = 2131951779;
			
			// aapt resource value: 0x7f1300a4
			public const int exo_track_unknown = 2131951780;
			
			// aapt resource value: 0x7f1300a5
			public const int exposed_dropdown_menu_content_description = 2131951781;
			
			// aapt resource value: 0x7f1300a6
			public const int fab_transformation_scrim_behavior = 2131951782;
			
			// aapt resource value: 0x7f1300a7
			public const int fab_transformation_sheet_behavior = 2131951783;
			
			// aapt resource value: 0x7f1300a8
			public const int fallback_menu_item_copy_link = 2131951784;
			
			// aapt resource value: 0x7f1300a9
			public const int fallback_menu_item_open_in_browser = 2131951785;
			
			// aapt resource value: 0x7f1300aa
			public const int fallback_menu_item_share_link = 2131951786;
			
			// aapt resource value: 0x7f1300ab
			public const int fav_add = 2131951787;
			
			// aapt resource value: 0x7f1300ac
			public const int fav_delete = 2131951788;
			
			// aapt resource value: 0x7f1300ad
			public const int fcm_fallback_notification_channel_label = 2131951789;
			
			// aapt resource value: 0x7f1300ae
			public const int first_episode = 2131951790;
			
			// aapt resource value: 0x7f1300af
			public const int gcm_defaultSenderId = 2131951791;
			
			// aapt resource value: 0x7f1300b0
			public const int google_api_key = 2131951792;
			
			// aapt resource value: 0x7f1300b1
			public const int google_app_id = 2131951793;
			
			// aapt resource value: 0x7f1300b2
			public const int google_crash_reporting_api_key = 2131951794;
			
			// aapt resource value: 0x7f1300b3
			public const int google_storage_bucket = 2131951795;
			
			// aapt resource value: 0x7f1300b4
			public const int group_telega = 2131951796;
			
			// aapt resource value: 0x7f1300b5
			public const int group_vk = 2131951797;
			
			// aapt resource value: 0x7f1300b6
			public const int guest_text = 2131951798;
			
			// aapt resource value: 0x7f1300b7
			public const int hide_bottom_view_on_scroll_behavior = 2131951799;
			
			// aapt resource value: 0x7f1300b8
			public const int icon_content_description = 2131951800;
			
			// aapt resource value: 0x7f1300b9
			public const int issaw = 2131951801;
			
			// aapt resource value: 0x7f1300ba
			public const int item_view_role_description = 2131951802;
			
			// aapt resource value: 0x7f1300bb
			public const int login = 2131951803;
			
			// aapt resource value: 0x7f1300bc
			public const int m3_sys_motion_easing_emphasized = 2131951804;
			
			// aapt resource value: 0x7f1300bd
			public const int m3_sys_motion_easing_emphasized_accelerate = 2131951805;
			
			// aapt resource value: 0x7f1300be
			public const int m3_sys_motion_easing_emphasized_decelerate = 2131951806;
			
			// aapt resource value: 0x7f1300bf
			public const int m3_sys_motion_easing_emphasized_path_data = 2131951807;
			
			// aapt resource value: 0x7f1300c0
			public const int m3_sys_motion_easing_legacy = 2131951808;
			
			// aapt resource value: 0x7f1300c1
			public const int m3_sys_motion_easing_legacy_accelerate = 2131951809;
			
			// aapt resource value: 0x7f1300c2
			public const int m3_sys_motion_easing_legacy_decelerate = 2131951810;
			
			// aapt resource value: 0x7f1300c3
			public const int m3_sys_motion_easing_linear = 2131951811;
			
			// aapt resource value: 0x7f1300c4
			public const int m3_sys_motion_easing_standard = 2131951812;
			
			// aapt resource value: 0x7f1300c5
			public const int m3_sys_motion_easing_standard_accelerate = 2131951813;
			
			// aapt resource value: 0x7f1300c6
			public const int m3_sys_motion_easing_standard_decelerate = 2131951814;
			
			// aapt resource value: 0x7f1300c7
			public const int material_clock_display_divider = 2131951815;
			
			// aapt resource value: 0x7f1300c8
			public const int material_clock_toggle_content_description = 2131951816;
			
			// aapt resource value: 0x7f1300c9
			public const int material_hour_24h_suffix = 2131951817;
			
			// aapt resource value: 0x7f1300ca
			public const int material_hour_selection = 2131951818;
			
			// aapt resource value: 0x7f1300cb
			public const int material_hour_suffix = 2131951819;
			
			// aapt resource value: 0x7f1300cc
			public const int material_minute_selection = 2131951820;
			
			// aapt resource value: 0x7f1300cd
			public const int material_minute_suffix = 2131951821;
			
			// aapt resource value: 0x7f1300ce
			public const int material_motion_easing_accelerated = 2131951822;
			
			// aapt resource value: 0x7f1300cf
			public const int material_motion_easing_decelerated = 2131951823;
			
			// aapt resource value: 0x7f1300d0
			public const int material_motion_easing_emphasized = 2131951824;
			
			// aapt resource value: 0x7f1300d1
			public const int material_motion_easing_linear = 2131951825;
			
			// aapt resource value: 0x7f1300d2
			public const int material_motion_easing_standard = 2131951826;
			
			// aapt resource value: 0x7f1300d3
			public const int material_slider_range_end = 2131951827;
			
			// aapt resource value: 0x7f1300d4
			public const int material_slider_range_start = 2131951828;
			
			// aapt resource value: 0x7f1300d5
			public const int material_slider_value = 2131951829;
			
			// aapt resource value: 0x7f1300d6
			public const int material_timepicker_am = 2131951830;
			
			// aapt resource value: 0x7f1300d7
			public const int material_timepicker_clock_mode_description = 2131951831;
			
			// aapt resource value: 0x7f1300d8
			public const int material_timepicker_hour = 2131951832;
			
			// aapt resource value: 0x7f1300d9
			public const int material_timepicker_minute = 2131951833;
			
			// aapt resource value: 0x7f1300da
			public const int material_timepicker_pm = 2131951834;
			
			// aapt resource value: 0x7f1300db
			public const int material_timepicker_select_time = 2131951835;
			
			// aapt resource value: 0x7f1300dc
			public const int material_timepicker_text_input_mode_description = 2131951836;
			
			// aapt resource value: 0x7f1300dd
			public const int mtrl_badge_numberless_content_description = 2131951837;
			
			// aapt resource value: 0x7f1300de
			public const int mtrl_checkbox_button_icon_path_checked = 2131951838;
			
			// aapt resource value: 0x7f1300df
			public const int mtrl_checkbox_button_icon_path_group_name = 2131951839;
			
			// aapt resource value: 0x7f1300e0
			public const int mtrl_checkbox_button_icon_path_indeterminate = 2131951840;
			
			// aapt resource value: 0x7f1300e1
			public const int mtrl_checkbox_button_icon_path_name = 2131951841;
			
			// aapt resource value: 0x7f1300e2
			public const int mtrl_checkbox_button_path_checked = 2131951842;
			
			// aapt resource value: 0x7f1300e3
			public const int mtrl_checkbox_button_path_group_name = 2131951843;
			
			// aapt resource value: 0x7f1300e4
			public const int mtrl_checkbox_button_path_name = 2131951844;
			
			// aapt resource value: 0x7f1300e5
			public const int mtrl_checkbox_button_path_unchecked = 2131951845;
			
			// aapt resource value: 0x7f1300e6
			public const int mtrl_checkbox_state_description_checked = 2131951846;
			
			// aapt resource value: 0x7f1300e7
			public const int mtrl_checkbox_state_description_indeterminate = 2131951847;
			
			// aapt resource value: 0x7f1300e8
			public const int mtrl_checkbox_state_description_unchecked = 2131951848;
			
			// aapt resource value: 0x7f1300e9
			public const int mtrl_chip_close_icon_content_description = 2131951849;
			
			// aapt resource value: 0x7f1300ea
			public const int mtrl_exceed_max_badge_number_content_description = 2131951850;
			
			// aapt resource value: 0x7f1300eb
			public const int mtrl_exceed_max_badge_number_suffix = 2131951851;
			
			// aapt resource value: 0x7f1300ec
			public const int mtrl_picker_a11y_next_month = 2131951852;
			
			// aapt resource value: 0x7f1300ed
			public const int mtrl_picker_a11y_prev_month = 2131951853;
			
			// aapt resource value: 0x7f1300ee
			public const int mtrl_picker_announce_current_range_selection = 2131951854;
			
			// aapt resource value: 0x7f1300ef
			public const int mtrl_picker_announce_current_selection = 2131951855;
			
			// aapt resource value: 0x7f1300f0
			public const int mtrl_picker_announce_current_selection_none = 2131951856;
			
			// aapt resource value: 0x7f1300f1
			public const int mtrl_picker_cancel = 2131951857;
			
			// aapt resource value: 0x7f1300f2
			public const int mtrl_picker_confirm = 2131951858;
			
			// aapt resource value: 0x7f1300f3
			public const int mtrl_picker_date_header_selected = 2131951859;
			
			// aapt resource value: 0x7f1300f4
			public const int mtrl_picker_date_header_title = 2131951860;
			
			// aapt resource value: 0x7f1300f5
			public const int mtrl_picker_date_header_unselected = 2131951861;
			
			// aapt resource value: 0x7f1300f6
			public const int mtrl_picker_day_of_week_column_header = 2131951862;
			
			// aapt resource value: 0x7f1300f7
			public const int mtrl_picker_end_date_description = 2131951863;
			
			// aapt resource value: 0x7f1300f8
			public const int mtrl_picker_invalid_format = 2131951864;
			
			// aapt resource value: 0x7f1300f9
			public const int mtrl_picker_invalid_format_example = 2131951865;
			
			// aapt resource value: 0x7f1300fa
			public const int mtrl_picker_invalid_format_use = 2131951866;
			
			// aapt resource value: 0x7f1300fb
			public const int mtrl_picker_invalid_range = 2131951867;
			
			// aapt resource value: 0x7f1300fc
			public const int mtrl_picker_navigate_to_current_year_description = 2131951868;
			
			// aapt resource value: 0x7f1300fd
			public const int mtrl_picker_navigate_to_year_description = 2131951869;
			
			// aapt resource value: 0x7f1300fe
			public const int mtrl_picker_out_of_range = 2131951870;
			
			// aapt resource value: 0x7f1300ff
			public const int mtrl_picker_range_header_only_end_selected = 2131951871;
			
			// aapt resource value: 0x7f130100
			public const int mtrl_picker_range_header_only_start_selected = 2131951872;
			
			// aapt resource value: 0x7f130101
			public const int mtrl_picker_range_header_selected = 2131951873;
			
			// aapt resource value: 0x7f130102
			public const int mtrl_picker_range_header_title = 2131951874;
			
			// aapt resource value: 0x7f130103
			public const int mtrl_picker_range_header_unselected = 2131951875;
			
			// aapt resource value: 0x7f130104
			public const int mtrl_picker_save = 2131951876;
			
			// aapt resource value: 0x7f130105
			public const int mtrl_picker_start_date_description = 2131951877;
			
			// aapt resource value: 0x7f130106
			public const int mtrl_picker_text_input_date_hint = 2131951878;
			
			// aapt resource value: 0x7f130107
			public const int mtrl_picker_text_input_date_range_end_hint = 2131951879;
			
			// aapt resource value: 0x7f130108
			public const int mtrl_picker_text_input_date_range_start_hint = 2131951880;
			
			// aapt resource value: 0x7f130109
			public const int mtrl_picker_text_input_day_abbr = 2131951881;
			
			// aapt resource value: 0x7f13010a
			public const int mtrl_picker_text_input_month_abbr = 2131951882;
			
			// aapt resource value: 0x7f13010b
			public const int mtrl_picker_text_input_year_abbr = 2131951883;
			
			// aapt resource value: 0x7f13010c
			public const int mtrl_picker_today_description = 2131951884;
			
			// aapt resource value: 0x7f13010d
			public const int mtrl_picker_toggle_to_calendar_input_mode = 2131951885;
			
			// aapt resource value: 0x7f13010e
			public const int mtrl_picker_toggle_to_day_selection = 2131951886;
			
			// aapt resource value: 0x7f13010f
			public const int mtrl_picker_toggle_to_text_input_mode = 2131951887;
			
			// aapt resource value: 0x7f130110
			public const int mtrl_picker_toggle_to_year_selection = 2131951888;
			
			// aapt resource value: 0x7f130111
			public const int mtrl_switch_thumb_group_name = 2131951889;
			
			// aapt resource value: 0x7f130112
			public const int mtrl_switch_thumb_path_checked = 2131951890;
			
			// aapt resource value: 0x7f130113
			public const int mtrl_switch_thumb_path_morphing = 2131951891;
			
			// aapt resource value: 0x7f130114
			public const int mtrl_switch_thumb_path_name = 2131951892;
			
			// aapt resource value: 0x7f130115
			public const int mtrl_switch_thumb_path_pressed = 2131951893;
			
			// aapt resource value: 0x7f130116
			public const int mtrl_switch_thumb_path_unchecked = 2131951894;
			
			// aapt resource value: 0x7f130117
			public const int mtrl_switch_track_decoration_path = 2131951895;
			
			// aapt resource value: 0x7f130118
			public const int mtrl_switch_track_path = 2131951896;
			
			// aapt resource value: 0x7f130119
			public const int mtrl_timepicker_cancel = 2131951897;
			
			// aapt resource value: 0x7f13011a
			public const int mtrl_timepicker_confirm = 2131951898;
			
			// aapt resource value: 0x7f13011b
			public const int myNewEpisodes = 2131951899;
			
			// aapt resource value: 0x7f13011c
			public const int my_ongoing = 2131951900;
			
			// aapt resource value: 0x7f13011d
			public const int nav_auth = 2131951901;
			
			// aapt resource value: 0x7f13011e
			public const int nav_catalog = 2131951902;
			
			// aapt resource value: 0x7f13011f
			public const int nav_collections = 2131951903;
			
			// aapt resource value: 0x7f130120
			public const int nav_favorites = 2131951904;
			
			// aapt resource value: 0x7f130121
			public const int nav_home = 2131951905;
			
			// aapt resource value: 0x7f130122
			public const int nav_new_episodes = 2131951906;
			
			// aapt resource value: 0x7f130123
			public const int nav_ongoing = 2131951907;
			
			// aapt resource value: 0x7f130124
			public const int nav_profile = 2131951908;
			
			// aapt resource value: 0x7f130125
			public const int nav_user_saw = 2131951909;
			
			// aapt resource value: 0x7f130126
			public const int next_episode = 2131951910;
			
			// aapt resource value: 0x7f130127
			public const int no_internet = 2131951911;
			
			// aapt resource value: 0x7f130128
			public const int no_internet1 = 2131951912;
			
			// aapt resource value: 0x7f130129
			public const int no_internet2 = 2131951913;
			
			// aapt resource value: 0x7f13012a
			public const int null_search_result = 2131951914;
			
			// aapt resource value: 0x7f13012b
			public const int open_description = 2131951915;
			
			// aapt resource value: 0x7f13012c
			public const int password = 2131951916;
			
			// aapt resource value: 0x7f13012d
			public const int password_toggle_content_description = 2131951917;
			
			// aapt resource value: 0x7f13012e
			public const int path_password_eye = 2131951918;
			
			// aapt resource value: 0x7f13012f
			public const int path_password_eye_mask_strike_through = 2131951919;
			
			// aapt resource value: 0x7f130130
			public const int path_password_eye_mask_visible = 2131951920;
			
			// aapt resource value: 0x7f130131
			public const int path_password_strike_through = 2131951921;
			
			// aapt resource value: 0x7f130132
			public const int player_null_time = 2131951922;
			
			// aapt resource value: 0x7f130133
			public const int popular_ongoing = 2131951923;
			
			// aapt resource value: 0x7f130134
			public const int project_id = 2131951924;
			
			// aapt resource value: 0x7f130135
			public const int raspDay1 = 2131951925;
			
			// aapt resource value: 0x7f130136
			public const int raspDay2 = 2131951926;
			
			// aapt resource value: 0x7f130137
			public const int raspDay3 = 2131951927;
			
			// aapt resource value: 0x7f130138
			public const int raspDay4 = 2131951928;
			
			// aapt resource value: 0x7f130139
			public const int raspDay5 = 2131951929;
			
			// aapt resource value: 0x7f13013a
			public const int raspDay6 = 2131951930;
			
			// aapt resource value: 0x7f13013b
			public const int raspDay7 = 2131951931;
			
			// aapt resource value: 0x7f13013c
			public const int rasp_no_internet = 2131951932;
			
			// aapt resource value: 0x7f13013d
			public const int rasp_today = 2131951933;
			
			// aapt resource value: 0x7f13013e
			public const int register = 2131951934;
			
			// aapt resource value: 0x7f13013f
			public const int schedule_title = 2131951935;
			
			// aapt resource value: 0x7f130140
			public const int search = 2131951936;
			
			// aapt resource value: 0x7f130143
			public const int searchbar_scrolling_view_behavior = 2131951939;
			
			// aapt resource value: 0x7f130144
			public const int searchview_clear_text_content_description = 2131951940;
			
			// aapt resource value: 0x7f130145
			public const int searchview_navigation_content_description = 2131951941;
			
			// aapt resource value: 0x7f130141
			public const int search_menu_title = 2131951937;
			
			// aapt resource value: 0x7f130142
			public const int search_result = 2131951938;
			
			// aapt resource value: 0x7f130148
			public const int settings_about = 2131951944;
			
			// aapt resource value: 0x7f130149
			public const int settings_about_label = 2131951945;
			
			// aapt resource value: 0x7f13014a
			public const int settings_global = 2131951946;
			
			// aapt resource value: 0x7f13014b
			public const int settings_notify_label = 2131951947;
			
			// aapt resource value: 0x7f13014c
			public const int settings_notify_new_episodes = 2131951948;
			
			// aapt resource value: 0x7f13014d
			public const int settings_notify_new_episodes_off = 2131951949;
			
			// aapt resource value: 0x7f13014e
			public const int settings_notify_new_episodes_on = 2131951950;
			
			// aapt resource value: 0x7f13014f
			public const int settings_notify_off = 2131951951;
			
			// aapt resource value: 0x7f130150
			public const int settings_notify_on = 2131951952;
			
			// aapt resource value: 0x7f130151
			public const int settings_quality = 2131951953;
			
			// aapt resource value: 0x7f130152
			public const int settings_quality_1080 = 2131951954;
			
			// aapt resource value: 0x7f130153
			public const int settings_quality_480 = 2131951955;
			
			// aapt resource value: 0x7f130154
			public const int settings_quality_720 = 2131951956;
			
			// aapt resource value: 0x7f130146
			public const int sett_off_links = 2131951942;
			
			// aapt resource value: 0x7f130147
			public const int sett_unoff_links = 2131951943;
			
			// aapt resource value: 0x7f130155
			public const int side_sheet_accessibility_pane_title = 2131951957;
			
			// aapt resource value: 0x7f130156
			public const int side_sheet_behavior = 2131951958;
			
			// aapt resource value: 0x7f130157
			public const int similar = 2131951959;
			
			// aapt resource value: 0x7f130158
			public const int skip = 2131951960;
			
			// aapt resource value: 0x7f13015a
			public const int splashscreen_text1_1 = 2131951962;
			
			// aapt resource value: 0x7f13015b
			public const int splashscreen_text1_2 = 2131951963;
			
			// aapt resource value: 0x7f13015c
			public const int splashscreen_text1_3 = 2131951964;
			
			// aapt resource value: 0x7f13015d
			public const int splashscreen_text1_4 = 2131951965;
			
			// aapt resource value: 0x7f13015e
			public const int splashscreen_text2 = 2131951966;
			
			// aapt resource value: 0x7f130159
			public const int splash_loading_text = 2131951961;
			
			// aapt resource value: 0x7f13015f
			public const int status_bar_notification_info_overflow = 2131951967;
			
			// aapt resource value: 0x7f130160
			public const int test = 2131951968;
			
			// aapt resource value: 0x7f130161
			public const int title_profile = 2131951969;
			
			// aapt resource value: 0x7f130162
			public const int yandex_ads_context = 2131951970;
			
			// aapt resource value: 0x7f130163
			public const int yandex_ads_context_allow_parsing = 2131951971;
			
			// aapt resource value: 0x7f130164
			public const int yandex_ads_context_do_not_parse = 2131951972;
			
			// aapt resource value: 0x7f130165
			public const int yandex_ads_internal_after_timer_value = 2131951973;
			
			// aapt resource value: 0x7f130166
			public const int yandex_ads_internal_before_timer_value = 2131951974;
			
			// aapt resource value: 0x7f130167
			public const int yandex_ads_internal_go = 2131951975;
			
			// aapt resource value: 0x7f130168
			public const int yandex_ads_internal_install = 2131951976;
			
			// aapt resource value: 0x7f130169
			public const int yandex_ads_internal_install_from_google_play = 2131951977;
			
			// aapt resource value: 0x7f13016b
			public const int yandex_ads_internal_instream_advertiser_social = 2131951979;
			
			// aapt resource value: 0x7f13016c
			public const int yandex_ads_internal_instream_advertiser_yandex = 2131951980;
			
			// aapt resource value: 0x7f13016a
			public const int yandex_ads_internal_instream_ad_position = 2131951978;
			
			// aapt resource value: 0x7f13016d
			public const int yandex_ads_internal_instream_skip = 2131951981;
			
			// aapt resource value: 0x7f13016e
			public const int yandex_ads_internal_rewarded_close_verification_button_close = 2131951982;
			
			// aapt resource value: 0x7f13016f
			public const int yandex_ads_internal_rewarded_close_verification_button_dismiss = 2131951983;
			
			// aapt resource value: 0x7f130170
			public const int yandex_ads_internal_rewarded_close_verification_text = 2131951984;
			
			// aapt resource value: 0x7f130171
			public const int yandex_ads_internal_rewarded_close_verification_title = 2131951985;
			
			// aapt resource value: 0x7f130172
			public const int yandex_ads_internal_text_divider = 2131951986;
			
			// aapt resource value: 0x7f130173
			public const int yandex_ads_internal_text_divider_with_space = 2131951987;
			
			// aapt resource value: 0x7f130174
			public const int yandex_ads_internal_tools_age_text = 2131951988;
			
			// aapt resource value: 0x7f130175
			public const int yandex_ads_internal_tools_app_install_call_to_action_text = 2131951989;
			
			// aapt resource value: 0x7f130176
			public const int yandex_ads_internal_tools_app_install_call_to_action_text_large = 2131951990;
			
			// aapt resource value: 0x7f130177
			public const int yandex_ads_internal_tools_body_text = 2131951991;
			
			// aapt resource value: 0x7f130178
			public const int yandex_ads_internal_tools_call_to_action_text = 2131951992;
			
			// aapt resource value: 0x7f130179
			public const int yandex_ads_internal_tools_domain_text = 2131951993;
			
			// aapt resource value: 0x7f13017a
			public const int yandex_ads_internal_tools_price_text = 2131951994;
			
			// aapt resource value: 0x7f13017b
			public const int yandex_ads_internal_tools_rating_text = 2131951995;
			
			// aapt resource value: 0x7f13017c
			public const int yandex_ads_internal_tools_review_count_text = 2131951996;
			
			// aapt resource value: 0x7f13017d
			public const int yandex_ads_internal_tools_sponsored_text = 2131951997;
			
			// aapt resource value: 0x7f13017e
			public const int yandex_ads_internal_tools_title_text = 2131951998;
			
			// aapt resource value: 0x7f13017f
			public const int yandex_ads_internal_tools_warning_text = 2131951999;
			
			// aapt resource value: 0x7f130180
			public const int yandex_mobileads_age_restricted_user = 2131952000;
			
			// aapt resource value: 0x7f130181
			public const int yandex_mobileads_automatic_sdk_initialization = 2131952001;
			
			// aapt resource value: 0x7f130182
			public const int year = 2131952002;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
