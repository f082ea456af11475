#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("CysaVel.Resource", IsApplication=true)]

namespace CysaVel
{
	/// <summary>
	/// This code is generated from the resource data.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.0.99")]
	public partial class Resource
	{		
		public partial class Array
		{
			
			// aapt resource value: 0x7f030000
			public const int Category_filter = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Category_filter_no_token = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int Genre_filter = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Years_filter = 2130903043;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f060000
			public const int accent2 = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int bg_dialog_transparent = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int black = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int blackoverlaycolor = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int btn_selected_background = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int btn_selected_text = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int btn_unselected_background = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int btn_unselected_text = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int colorbtn = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int colorbtn_dark = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int colorPrimaryDark = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int github_greenz = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public const int MenuColor = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int purple_700 = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int red = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int RH = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int StatusBarColor = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int StavnyaBacking = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int white = 2131099666;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f080000
			public const int cyvolinbtn = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int cyvolinbtndisable = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int error_default = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int error_outline_red = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int exo_icon_fullscreen_enter = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int exo_icon_fullscreen_exit = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int exo_styled_controls_fullscreen_enter = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int exo_styled_controls_fullscreen_exit = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int icon_login_enter = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int icon_login_exit = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int item = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int kawaii = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int login = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int logout = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int overdialog = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int placeholder_user = 2131230735;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f0a0000
			public const int _Categories = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int _Description = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int _Director = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int _DirectorLabel = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int _Episodes = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int _Login = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int _Password = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int _RaitingData = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int _RaitingVotes = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int _recyclerView1 = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int _RusTitle = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int _SimilarDesc = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int _splashLoadingText = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int _Typedata = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public const int _TypeLabel = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int _Year = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int add_info_type_layout = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int add_info_video_layout = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int add_info_year_layout = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int anime_horisontal_imgThumbnail = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public const int anime_horizontal_catagories = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int anime_horizontal_description = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int anime_horizontal_episodes = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public const int anime_horizontal_imageView = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public const int anime_horizontal_time = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int anime_horizontal_title = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int anime_horizontal_type = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int anime_horizontal_year = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public const int anime_rating = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public const int animeinfo_similair_poster = 2131361821;
			
			// aapt resource value: 0x7f0a001e
			public const int animeinfo_similair_seazon = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public const int animeinfo_similair_type = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public const int animeinfo_similair_year = 2131361824;
			
			// aapt resource value: 0x7f0a0021
			public const int AnimeRecycler = 2131361825;
			
			// aapt resource value: 0x7f0a0022
			public const int app_version = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public const int auth_text = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int banneradanime = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public const int bannerView = 2131361829;
			
			// aapt resource value: 0x7f0a0026
			public const int bookmark_btn = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public const int btn1080 = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int btn480 = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int btn720 = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public const int btn_anime_anonces = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int btn_anime_anonces_text = 2131361835;
			
			// aapt resource value: 0x7f0a002c
			public const int btn_anime_favorites = 2131361836;
			
			// aapt resource value: 0x7f0a002d
			public const int btn_anime_favorites_text = 2131361837;
			
			// aapt resource value: 0x7f0a002e
			public const int btn_anime_ongoings = 2131361838;
			
			// aapt resource value: 0x7f0a002f
			public const int btn_anime_ongoings_text = 2131361839;
			
			// aapt resource value: 0x7f0a0030
			public const int btn_anime_updates = 2131361840;
			
			// aapt resource value: 0x7f0a0031
			public const int btn_anime_updates_text = 2131361841;
			
			// aapt resource value: 0x7f0a0032
			public const int btn_back = 2131361842;
			
			// aapt resource value: 0x7f0a0033
			public const int btn_fav = 2131361843;
			
			// aapt resource value: 0x7f0a0034
			public const int btn_login_autorisation = 2131361844;
			
			// aapt resource value: 0x7f0a0035
			public const int btn_logout = 2131361845;
			
			// aapt resource value: 0x7f0a0036
			public const int btn_off = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int btn_on = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int btn_play = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int btn_player_close = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int btn_site_link = 2131361850;
			
			// aapt resource value: 0x7f0a003b
			public const int btn_telega = 2131361851;
			
			// aapt resource value: 0x7f0a003c
			public const int btn_telega_bot = 2131361852;
			
			// aapt resource value: 0x7f0a003d
			public const int btn_vk = 2131361853;
			
			// aapt resource value: 0x7f0a003e
			public const int ClearFilterBtn = 2131361854;
			
			// aapt resource value: 0x7f0a003f
			public const int currTimeText = 2131361855;
			
			// aapt resource value: 0x7f0a0040
			public const int dash_top_layout = 2131361856;
			
			// aapt resource value: 0x7f0a0041
			public const int day1 = 2131361857;
			
			// aapt resource value: 0x7f0a0042
			public const int day1_data = 2131361858;
			
			// aapt resource value: 0x7f0a0043
			public const int day1_panel = 2131361859;
			
			// aapt resource value: 0x7f0a0044
			public const int day1_Recycler = 2131361860;
			
			// aapt resource value: 0x7f0a0045
			public const int day2 = 2131361861;
			
			// aapt resource value: 0x7f0a0046
			public const int day2_data = 2131361862;
			
			// aapt resource value: 0x7f0a0047
			public const int day2_panel = 2131361863;
			
			// aapt resource value: 0x7f0a0048
			public const int day2_Recycler = 2131361864;
			
			// aapt resource value: 0x7f0a0049
			public const int day3 = 2131361865;
			
			// aapt resource value: 0x7f0a004a
			public const int day3_data = 2131361866;
			
			// aapt resource value: 0x7f0a004b
			public const int day3_panel = 2131361867;
			
			// aapt resource value: 0x7f0a004c
			public const int day3_Recycler = 2131361868;
			
			// aapt resource value: 0x7f0a004d
			public const int day4 = 2131361869;
			
			// aapt resource value: 0x7f0a004e
			public const int day4_data = 2131361870;
			
			// aapt resource value: 0x7f0a004f
			public const int day4_panel = 2131361871;
			
			// aapt resource value: 0x7f0a0050
			public const int day4_Recycler = 2131361872;
			
			// aapt resource value: 0x7f0a0051
			public const int day5 = 2131361873;
			
			// aapt resource value: 0x7f0a0052
			public const int day5_data = 2131361874;
			
			// aapt resource value: 0x7f0a0053
			public const int day5_panel = 2131361875;
			
			// aapt resource value: 0x7f0a0054
			public const int day5_Recycler = 2131361876;
			
			// aapt resource value: 0x7f0a0055
			public const int day6 = 2131361877;
			
			// aapt resource value: 0x7f0a0056
			public const int day6_data = 2131361878;
			
			// aapt resource value: 0x7f0a0057
			public const int day6_panel = 2131361879;
			
			// aapt resource value: 0x7f0a0058
			public const int day6_Recycler = 2131361880;
			
			// aapt resource value: 0x7f0a0059
			public const int day7 = 2131361881;
			
			// aapt resource value: 0x7f0a005a
			public const int day7_data = 2131361882;
			
			// aapt resource value: 0x7f0a005b
			public const int day7_panel = 2131361883;
			
			// aapt resource value: 0x7f0a005c
			public const int day7_Recycler = 2131361884;
			
			// aapt resource value: 0x7f0a005d
			public const int day_calendar1 = 2131361885;
			
			// aapt resource value: 0x7f0a005e
			public const int day_calendar2 = 2131361886;
			
			// aapt resource value: 0x7f0a005f
			public const int day_calendar3 = 2131361887;
			
			// aapt resource value: 0x7f0a0060
			public const int day_calendar4 = 2131361888;
			
			// aapt resource value: 0x7f0a0061
			public const int day_calendar5 = 2131361889;
			
			// aapt resource value: 0x7f0a0062
			public const int day_calendar6 = 2131361890;
			
			// aapt resource value: 0x7f0a0063
			public const int day_calendar7 = 2131361891;
			
			// aapt resource value: 0x7f0a0064
			public const int edit_search_anime = 2131361892;
			
			// aapt resource value: 0x7f0a0065
			public const int episode_horisontal_label_epcount = 2131361893;
			
			// aapt resource value: 0x7f0a0066
			public const int episode_img = 2131361894;
			
			// aapt resource value: 0x7f0a0067
			public const int episode_issawed = 2131361895;
			
			// aapt resource value: 0x7f0a0068
			public const int episode_text = 2131361896;
			
			// aapt resource value: 0x7f0a0069
			public const int episodes_animetitle = 2131361897;
			
			// aapt resource value: 0x7f0a006a
			public const int episodes_gridview = 2131361898;
			
			// aapt resource value: 0x7f0a006b
			public const int episodes_horizontal_screenshot = 2131361899;
			
			// aapt resource value: 0x7f0a006c
			public const int episodes_horizontal_views = 2131361900;
			
			// aapt resource value: 0x7f0a006d
			public const int exo_fullscreen = 2131361901;
			
			// aapt resource value: 0x7f0a006e
			public const int exo_next = 2131361902;
			
			// aapt resource value: 0x7f0a006f
			public const int exo_prev = 2131361903;
			
			// aapt resource value: 0x7f0a0070
			public const int exo_quality = 2131361904;
			
			// aapt resource value: 0x7f0a0071
			public const int fav_count = 2131361905;
			
			// aapt resource value: 0x7f0a0072
			public const int fav_count_text = 2131361906;
			
			// aapt resource value: 0x7f0a0073
			public const int filter_genre = 2131361907;
			
			// aapt resource value: 0x7f0a0074
			public const int filter_list = 2131361908;
			
			// aapt resource value: 0x7f0a0075
			public const int filter_types = 2131361909;
			
			// aapt resource value: 0x7f0a0076
			public const int filter_years = 2131361910;
			
			// aapt resource value: 0x7f0a0077
			public const int FilterImg_1 = 2131361911;
			
			// aapt resource value: 0x7f0a0078
			public const int FilterImg_2 = 2131361912;
			
			// aapt resource value: 0x7f0a0079
			public const int FilterImg_3 = 2131361913;
			
			// aapt resource value: 0x7f0a007a
			public const int frameLayout = 2131361914;
			
			// aapt resource value: 0x7f0a007b
			public const int fufunsea = 2131361915;
			
			// aapt resource value: 0x7f0a007c
			public const int genres_list_btn = 2131361916;
			
			// aapt resource value: 0x7f0a007d
			public const int Guest_text = 2131361917;
			
			// aapt resource value: 0x7f0a007e
			public const int gv_allanime = 2131361918;
			
			// aapt resource value: 0x7f0a007f
			public const int icon1080 = 2131361919;
			
			// aapt resource value: 0x7f0a0080
			public const int icon480 = 2131361920;
			
			// aapt resource value: 0x7f0a0081
			public const int icon720 = 2131361921;
			
			// aapt resource value: 0x7f0a0082
			public const int icon_anonces = 2131361922;
			
			// aapt resource value: 0x7f0a0083
			public const int icon_favorites = 2131361923;
			
			// aapt resource value: 0x7f0a0084
			public const int icon_notify_off = 2131361924;
			
			// aapt resource value: 0x7f0a0085
			public const int icon_notify_on = 2131361925;
			
			// aapt resource value: 0x7f0a0086
			public const int icon_ongoing = 2131361926;
			
			// aapt resource value: 0x7f0a0087
			public const int icon_updates = 2131361927;
			
			// aapt resource value: 0x7f0a0088
			public const int loader_splash = 2131361928;
			
			// aapt resource value: 0x7f0a0089
			public const int nav_home = 2131361929;
			
			// aapt resource value: 0x7f0a008a
			public const int nav_profile = 2131361930;
			
			// aapt resource value: 0x7f0a008b
			public const int nav_schedule = 2131361931;
			
			// aapt resource value: 0x7f0a008c
			public const int nav_settings = 2131361932;
			
			// aapt resource value: 0x7f0a008d
			public const int navigation = 2131361933;
			
			// aapt resource value: 0x7f0a008e
			public const int new_episodes = 2131361934;
			
			// aapt resource value: 0x7f0a008f
			public const int new_episodes_data = 2131361935;
			
			// aapt resource value: 0x7f0a0090
			public const int no_internet_layout = 2131361936;
			
			// aapt resource value: 0x7f0a0091
			public const int NoSearchResult = 2131361937;
			
			// aapt resource value: 0x7f0a0092
			public const int open_description = 2131361938;
			
			// aapt resource value: 0x7f0a0093
			public const int pageScroller = 2131361939;
			
			// aapt resource value: 0x7f0a0094
			public const int player = 2131361940;
			
			// aapt resource value: 0x7f0a0095
			public const int player_anime_title = 2131361941;
			
			// aapt resource value: 0x7f0a0096
			public const int player_btn_skip = 2131361942;
			
			// aapt resource value: 0x7f0a0097
			public const int player_episode_title = 2131361943;
			
			// aapt resource value: 0x7f0a0098
			public const int profile_btn1 = 2131361944;
			
			// aapt resource value: 0x7f0a0099
			public const int quality_frame = 2131361945;
			
			// aapt resource value: 0x7f0a009a
			public const int RaspDayPanel = 2131361946;
			
			// aapt resource value: 0x7f0a009b
			public const int relativeLayout1 = 2131361947;
			
			// aapt resource value: 0x7f0a009c
			public const int settings_notify_header = 2131361948;
			
			// aapt resource value: 0x7f0a009d
			public const int show_all_btn = 2131361949;
			
			// aapt resource value: 0x7f0a009e
			public const int splash_message = 2131361950;
			
			// aapt resource value: 0x7f0a009f
			public const int SplashLoadingText = 2131361951;
			
			// aapt resource value: 0x7f0a00a0
			public const int swiperefresh = 2131361952;
			
			// aapt resource value: 0x7f0a00a1
			public const int swipeRefreshLayout = 2131361953;
			
			// aapt resource value: 0x7f0a00a2
			public const int textNextEpisode = 2131361954;
			
			// aapt resource value: 0x7f0a00a3
			public const int TextTimer = 2131361955;
			
			// aapt resource value: 0x7f0a00a4
			public const int timerLayoutDesc = 2131361956;
			
			// aapt resource value: 0x7f0a00a5
			public const int titlelayout = 2131361957;
			
			// aapt resource value: 0x7f0a00a6
			public const int today_text = 2131361958;
			
			// aapt resource value: 0x7f0a00a7
			public const int today_text_rasp = 2131361959;
			
			// aapt resource value: 0x7f0a00a8
			public const int TodayRecycler = 2131361960;
			
			// aapt resource value: 0x7f0a00a9
			public const int top_banner = 2131361961;
			
			// aapt resource value: 0x7f0a00aa
			public const int types_list_btn = 2131361962;
			
			// aapt resource value: 0x7f0a00ab
			public const int user_quality = 2131361963;
			
			// aapt resource value: 0x7f0a00ac
			public const int vertical_episodes = 2131361964;
			
			// aapt resource value: 0x7f0a00ad
			public const int vertical_episodestext = 2131361965;
			
			// aapt resource value: 0x7f0a00ae
			public const int vertical_isSaw = 2131361966;
			
			// aapt resource value: 0x7f0a00af
			public const int videoPlayer = 2131361967;
			
			// aapt resource value: 0x7f0a00b0
			public const int yaBanner = 2131361968;
			
			// aapt resource value: 0x7f0a00b1
			public const int years_list_btn = 2131361969;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f0d0000
			public const int anime_description = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int anime_horisontal_schedule = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int anime_horisontal_schedule_fb = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int anime_horisontal_similar = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int autorisation_layout = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int collection_fragment = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int dashboard = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int dashboard_layout = 2131558407;
			
			// aapt resource value: 0x7f0d0008
			public const int episode_horisontal = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int episodes_page = 2131558409;
			
			// aapt resource value: 0x7f0d000a
			public const int filter_item = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int filter_layout = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int fragment_settings = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int items_card_last_episodes = 2131558413;
			
			// aapt resource value: 0x7f0d000e
			public const int items_cardview = 2131558414;
			
			// aapt resource value: 0x7f0d000f
			public const int items_cardview_episodes = 2131558415;
			
			// aapt resource value: 0x7f0d0010
			public const int notify_dialog = 2131558416;
			
			// aapt resource value: 0x7f0d0011
			public const int profile_fragment = 2131558417;
			
			// aapt resource value: 0x7f0d0012
			public const int quality_dialog = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int schedule = 2131558419;
			
			// aapt resource value: 0x7f0d0014
			public const int splash_screen = 2131558420;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Mipmap
		{
			
			// aapt resource value: 0x7f0f0000
			public const int baseanimeimg = 2131689472;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Boolean
		{
			
			// aapt resource value: 0x7f050000
			public const int abc_action_bar_embed_tabs = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int abc_config_actionMenuItemAllCaps = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int mtrl_btn_textappearance_all_caps = 2131034114;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f140000
			public const int AppTheme_NoActionBar = 2132017152;
			
			// aapt resource value: 0x7f140001
			public const int AppTheme_NoActionBar_Fullscreen = 2132017153;
			
			// aapt resource value: 0x7f140002
			public const int AppTheme_NoActionBarSplash = 2132017154;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			
			private Styleable()
			{
			}
		}
		
		public partial class Transition
		{
			
			// aapt resource value: 0x7f160000
			public const int change_image_transform = 2132148224;
			
			static Transition()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Transition()
			{
			}
		}
		
		public partial class Xml
		{
			
			// aapt resource value: 0x7f170000
			public const int image_share_filepaths = 2132213760;
			
			// aapt resource value: 0x7f170001
			public const int xamarin_essentials_fileprovider_file_paths = 2132213761;
			
			static Xml()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
	}
}
#pragma warning restore 1591
