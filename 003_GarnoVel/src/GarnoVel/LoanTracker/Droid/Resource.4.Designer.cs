#pragma warning disable 1591

namespace GarnoVel.LoanTracker.Droid {
    public partial class Resource {
        
        public partial class Dimension {
            
            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
        }
        
        public class Drawable {
            
            public const int abc_ab_share_pack_mtrl_alpha = 2131230726;
            
            public const int abc_action_bar_item_background_material = 2131230727;
            
            public const int abc_btn_borderless_material = 2131230728;
            
            public const int abc_btn_check_material = 2131230729;
            
            public const int abc_btn_check_material_anim = 2131230730;
            
            public const int abc_btn_check_to_on_mtrl_000 = 2131230731;
            
            public const int abc_btn_check_to_on_mtrl_015 = 2131230732;
            
            public const int abc_btn_colored_material = 2131230733;
            
            public const int abc_btn_default_mtrl_shape = 2131230734;
            
            public const int abc_btn_radio_material = 2131230735;
            
            public const int abc_btn_radio_material_anim = 2131230736;
            
            public const int abc_btn_radio_to_on_mtrl_000 = 2131230737;
            
            public const int abc_btn_radio_to_on_mtrl_015 = 2131230738;
            
            public const int abc_btn_switch_to_on_mtrl_00001 = 2131230739;
            
            public const int abc_btn_switch_to_on_mtrl_00012 = 2131230740;
            
            public const int abc_cab_background_internal_bg = 2131230741;
            
            public const int abc_cab_background_top_material = 2131230742;
            
            public const int abc_cab_background_top_mtrl_alpha = 2131230743;
            
            public const int abc_control_background_material = 2131230744;
            
            public const int abc_dialog_material_background = 2131230745;
            
            public const int abc_edit_text_material = 2131230746;
            
            public const int abc_ic_ab_back_material = 2131230747;
            
            public const int abc_ic_arrow_drop_right_black_24dp = 2131230748;
            
            public const int abc_ic_clear_material = 2131230749;
            
            public const int abc_ic_commit_search_api_mtrl_alpha = 2131230750;
            
            public const int abc_ic_go_search_api_material = 2131230751;
            
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2131230752;
            
            public const int abc_ic_menu_cut_mtrl_alpha = 2131230753;
            
            public const int abc_ic_menu_overflow_material = 2131230754;
            
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2131230755;
            
            public const int abc_ic_menu_selectall_mtrl_alpha = 2131230756;
            
            public const int abc_ic_menu_share_mtrl_alpha = 2131230757;
            
            public const int abc_ic_search_api_material = 2131230758;
            
            public const int abc_ic_voice_search_api_material = 2131230759;
            
            public const int abc_item_background_holo_dark = 2131230760;
            
            public const int abc_item_background_holo_light = 2131230761;
            
            public const int abc_list_divider_material = 2131230762;
            
            public const int abc_list_divider_mtrl_alpha = 2131230763;
            
            public const int abc_list_focused_holo = 2131230764;
            
            public const int abc_list_longpressed_holo = 2131230765;
            
            public const int abc_list_pressed_holo_dark = 2131230766;
            
            public const int abc_list_pressed_holo_light = 2131230767;
            
            public const int abc_list_selector_background_transition_holo_dark = 2131230768;
            
            public const int abc_list_selector_background_transition_holo_light = 2131230769;
            
            public const int abc_list_selector_disabled_holo_dark = 2131230770;
            
            public const int abc_list_selector_disabled_holo_light = 2131230771;
            
            public const int abc_list_selector_holo_dark = 2131230772;
            
            public const int abc_list_selector_holo_light = 2131230773;
            
            public const int abc_menu_hardkey_panel_mtrl_mult = 2131230774;
            
            public const int abc_popup_background_mtrl_mult = 2131230775;
            
            public const int abc_ratingbar_indicator_material = 2131230776;
            
            public const int abc_ratingbar_material = 2131230777;
            
            public const int abc_ratingbar_small_material = 2131230778;
            
            public const int abc_scrubber_control_off_mtrl_alpha = 2131230779;
            
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131230780;
            
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131230781;
            
            public const int abc_scrubber_primary_mtrl_alpha = 2131230782;
            
            public const int abc_scrubber_track_mtrl_alpha = 2131230783;
            
            public const int abc_seekbar_thumb_material = 2131230784;
            
            public const int abc_seekbar_tick_mark_material = 2131230785;
            
            public const int abc_seekbar_track_material = 2131230786;
            
            public const int abc_spinner_mtrl_am_alpha = 2131230787;
            
            public const int abc_spinner_textfield_background_material = 2131230788;
            
            public const int abc_star_black_48dp = 2131230789;
            
            public const int abc_star_half_black_48dp = 2131230790;
            
            public const int abc_switch_thumb_material = 2131230791;
            
            public const int abc_switch_track_mtrl_alpha = 2131230792;
            
            public const int abc_tab_indicator_material = 2131230793;
            
            public const int abc_tab_indicator_mtrl_alpha = 2131230794;
            
            public const int abc_textfield_activated_mtrl_alpha = 2131230799;
            
            public const int abc_textfield_default_mtrl_alpha = 2131230800;
            
            public const int abc_textfield_search_activated_mtrl_alpha = 2131230801;
            
            public const int abc_textfield_search_default_mtrl_alpha = 2131230802;
            
            public const int abc_textfield_search_material = 2131230803;
            
            public const int abc_text_cursor_material = 2131230795;
            
            public const int abc_text_select_handle_left_mtrl = 2131230796;
            
            public const int abc_text_select_handle_middle_mtrl = 2131230797;
            
            public const int abc_text_select_handle_right_mtrl = 2131230798;
            
            public const int abc_vector_test = 2131230804;
            
            public const int account = 2131230805;
            
            public const int avd_hide_password = 2131230806;
            
            public const int avd_show_password = 2131230807;
            
            public const int back_chevron = 2131230808;
            
            public const int blue_textual_button_selector = 2131230809;
            
            public const int BranchAccountNumber = 2131230810;
            
            public const int BranchLoanNumber = 2131230811;
            
            public const int BranchNumber = 2131230812;
            
            public const int btn_checkbox_checked_mtrl = 2131230813;
            
            public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131230814;
            
            public const int btn_checkbox_unchecked_mtrl = 2131230815;
            
            public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131230816;
            
            public const int btn_radio_off_mtrl = 2131230817;
            
            public const int btn_radio_off_to_on_mtrl_animation = 2131230818;
            
            public const int btn_radio_on_mtrl = 2131230819;
            
            public const int btn_radio_on_to_off_mtrl_animation = 2131230820;
            
            public const int common_full_open_on_phone = 2131230821;
            
            public const int common_google_signin_btn_icon_dark = 2131230822;
            
            public const int common_google_signin_btn_icon_dark_focused = 2131230823;
            
            public const int common_google_signin_btn_icon_dark_normal = 2131230824;
            
            public const int common_google_signin_btn_icon_dark_normal_background = 2131230825;
            
            public const int common_google_signin_btn_icon_disabled = 2131230826;
            
            public const int common_google_signin_btn_icon_light = 2131230827;
            
            public const int common_google_signin_btn_icon_light_focused = 2131230828;
            
            public const int common_google_signin_btn_icon_light_normal = 2131230829;
            
            public const int common_google_signin_btn_icon_light_normal_background = 2131230830;
            
            public const int common_google_signin_btn_text_dark = 2131230831;
            
            public const int common_google_signin_btn_text_dark_focused = 2131230832;
            
            public const int common_google_signin_btn_text_dark_normal = 2131230833;
            
            public const int common_google_signin_btn_text_dark_normal_background = 2131230834;
            
            public const int common_google_signin_btn_text_disabled = 2131230835;
            
            public const int common_google_signin_btn_text_light = 2131230836;
            
            public const int common_google_signin_btn_text_light_focused = 2131230837;
            
            public const int common_google_signin_btn_text_light_normal = 2131230838;
            
            public const int common_google_signin_btn_text_light_normal_background = 2131230839;
            
            public const int design_fab_background = 2131230840;
            
            public const int design_ic_visibility = 2131230841;
            
            public const int design_ic_visibility_off = 2131230842;
            
            public const int design_password_eye = 2131230843;
            
            public const int design_snackbar_background = 2131230844;
            
            public const int eye_regular_14_14 = 2131230845;
            
            public const int eye_slash_regular_14_14 = 2131230846;
            
            public const int FingerprintImage = 2131230849;
            
            public const int fingerprint_dialog_error = 2131230847;
            
            public const int fingerprint_dialog_fp_icon = 2131230848;
            
            public const int googleg_disabled_color_18 = 2131230850;
            
            public const int googleg_standard_color_18 = 2131230851;
            
            public const int gray_textual_button_selector = 2131230852;
            
            public const int icon = 2131230866;
            
            public const int icon_hamburger = 2131230867;
            
            public const int ic_arrow_down_24dp = 2131230853;
            
            public const int ic_clock_black_24dp = 2131230854;
            
            public const int ic_errorstatus = 2131230855;
            
            public const int ic_keyboard_black_24dp = 2131230856;
            
            public const int ic_launcher = 2131230857;
            
            public const int ic_m3_chip_check = 2131230858;
            
            public const int ic_m3_chip_checked_circle = 2131230859;
            
            public const int ic_m3_chip_close = 2131230860;
            
            public const int ic_mtrl_checked_circle = 2131230861;
            
            public const int ic_mtrl_chip_checked_black = 2131230862;
            
            public const int ic_mtrl_chip_checked_circle = 2131230863;
            
            public const int ic_mtrl_chip_close_circle = 2131230864;
            
            public const int ic_successstatus = 2131230865;
            
            public const int img_community_avatar = 2131230868;
            
            public const int img_dashboard_divider = 2131230869;
            
            public const int img_education_avatar = 2131230870;
            
            public const int img_lock_avatar = 2131230871;
            
            public const int img_map_current_location = 2131230872;
            
            public const int img_map_distance_car = 2131230873;
            
            public const int img_map_pin = 2131230874;
            
            public const int img_map_search = 2131230875;
            
            public const int img_mybranch_directions = 2131230876;
            
            public const int img_mybranch_phone = 2131230877;
            
            public const int img_mybranch_share = 2131230878;
            
            public const int img_notifications_new = 2131230879;
            
            public const int img_profile_header = 2131230880;
            
            public const int img_user_avatar = 2131230881;
            
            public const int layout_button_disable = 2131230882;
            
            public const int layout_button_enable = 2131230883;
            
            public const int light_gray_textual_button_selector = 2131230884;
            
            public const int LoanNumber = 2131230885;
            
            public const int login_background = 2131230886;
            
            public const int login_logo = 2131230887;
            
            public const int m3_appbar_background = 2131230888;
            
            public const int m3_popupmenu_background_overlay = 2131230889;
            
            public const int m3_radiobutton_ripple = 2131230890;
            
            public const int m3_selection_control_ripple = 2131230891;
            
            public const int m3_tabs_background = 2131230892;
            
            public const int m3_tabs_line_indicator = 2131230893;
            
            public const int m3_tabs_rounded_line_indicator = 2131230894;
            
            public const int m3_tabs_transparent_background = 2131230895;
            
            public const int material_cursor_drawable = 2131230896;
            
            public const int material_ic_calendar_black_24dp = 2131230897;
            
            public const int material_ic_clear_black_24dp = 2131230898;
            
            public const int material_ic_edit_black_24dp = 2131230899;
            
            public const int material_ic_keyboard_arrow_left_black_24dp = 2131230900;
            
            public const int material_ic_keyboard_arrow_next_black_24dp = 2131230901;
            
            public const int material_ic_keyboard_arrow_previous_black_24dp = 2131230902;
            
            public const int material_ic_keyboard_arrow_right_black_24dp = 2131230903;
            
            public const int material_ic_menu_arrow_down_black_24dp = 2131230904;
            
            public const int material_ic_menu_arrow_up_black_24dp = 2131230905;
            
            public const int mtrl_dialog_background = 2131230906;
            
            public const int mtrl_dropdown_arrow = 2131230907;
            
            public const int mtrl_ic_arrow_drop_down = 2131230908;
            
            public const int mtrl_ic_arrow_drop_up = 2131230909;
            
            public const int mtrl_ic_cancel = 2131230910;
            
            public const int mtrl_ic_error = 2131230911;
            
            public const int mtrl_navigation_bar_item_background = 2131230912;
            
            public const int mtrl_popupmenu_background = 2131230913;
            
            public const int mtrl_popupmenu_background_overlay = 2131230914;
            
            public const int mtrl_tabs_default_indicator = 2131230915;
            
            public const int navigation_empty_icon = 2131230916;
            
            public const int notification_action_background = 2131230917;
            
            public const int notification_bg = 2131230918;
            
            public const int notification_bg_low = 2131230919;
            
            public const int notification_bg_low_normal = 2131230920;
            
            public const int notification_bg_low_pressed = 2131230921;
            
            public const int notification_bg_normal = 2131230922;
            
            public const int notification_bg_normal_pressed = 2131230923;
            
            public const int notification_icon_background = 2131230924;
            
            public const int notification_template_icon_bg = 2131230925;
            
            public const int notification_template_icon_low_bg = 2131230926;
            
            public const int notification_tile_bg = 2131230927;
            
            public const int notify_panel_notification_icon_bg = 2131230928;
            
            public const int post_pop_icon = 2131230929;
            
            public const int preference_list_divider_material = 2131230930;
            
            public const int RainbowBlack = 2131230931;
            
            public const int receipt = 2131230932;
            
            public const int roundedBackground = 2131230933;
            
            public const int roundedbg = 2131230934;
            
            public const int roundedbgdark = 2131230935;
            
            public const int alreBex_logo = 2131230936;
            
            public const int SELRINIA_Icon = 2131230938;
            
            public const int SELRINIA_Icon_100x100 = 2131230939;
            
            public const int SELRINIA_Splash = 2131230940;
            
            public const int selrinia_splash_vs02 = 2131230941;
            
            public const int SF_Icon_450X450_300dpi = 2131230937;
            
            public const int sidebar_background = 2131230942;
            
            public const int Splash = 2131230943;
            
            public const int test_custom_background = 2131230944;
            
            public const int test_level_drawable = 2131230945;
            
            public const int tile_background = 2131230946;
            
            public const int titlebar_logo = 2131230947;
            
            public const int tooltip_frame_dark = 2131230948;
            
            public const int tooltip_frame_light = 2131230949;
            
            public const int web_error = 2131230950;
            
            public const int white_textual_button_selector = 2131230951;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
    }
}
#pragma warning restore 1591
