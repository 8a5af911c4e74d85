#pragma warning disable 1591

namespace BRITEVEX.Android.Renvatra
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
		  global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{

            global::Facebook.Android.Resource.Attribute.auxiliary_view_position = global::BRITEVEX.Android.Renvatra.Resource.Attribute.auxiliary_view_position;
            global::Facebook.Android.Resource.Attribute.confirm_logout = global::BRITEVEX.Android.Renvatra.Resource.Attribute.confirm_logout;
            global::Facebook.Android.Resource.Attribute.done_button_background = global::BRITEVEX.Android.Renvatra.Resource.Attribute.done_button_background;
            global::Facebook.Android.Resource.Attribute.done_button_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.done_button_text;
            global::Facebook.Android.Resource.Attribute.extra_fields = global::BRITEVEX.Android.Renvatra.Resource.Attribute.extra_fields;
            global::Facebook.Android.Resource.Attribute.fetch_user_info = global::BRITEVEX.Android.Renvatra.Resource.Attribute.fetch_user_info;
            global::Facebook.Android.Resource.Attribute.foreground_color = global::BRITEVEX.Android.Renvatra.Resource.Attribute.foreground_color;
            global::Facebook.Android.Resource.Attribute.horizontal_alignment = global::BRITEVEX.Android.Renvatra.Resource.Attribute.horizontal_alignment;
            global::Facebook.Android.Resource.Attribute.is_cropped = global::BRITEVEX.Android.Renvatra.Resource.Attribute.is_cropped;
            global::Facebook.Android.Resource.Attribute.login_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.login_text;
            global::Facebook.Android.Resource.Attribute.logout_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.logout_text;
            global::Facebook.Android.Resource.Attribute.multi_select = global::BRITEVEX.Android.Renvatra.Resource.Attribute.multi_select;
            global::Facebook.Android.Resource.Attribute.object_id = global::BRITEVEX.Android.Renvatra.Resource.Attribute.object_id;
            global::Facebook.Android.Resource.Attribute.preset_size = global::BRITEVEX.Android.Renvatra.Resource.Attribute.preset_size;
            global::Facebook.Android.Resource.Attribute.radius_in_meters = global::BRITEVEX.Android.Renvatra.Resource.Attribute.radius_in_meters;
            global::Facebook.Android.Resource.Attribute.results_limit = global::BRITEVEX.Android.Renvatra.Resource.Attribute.results_limit;
            global::Facebook.Android.Resource.Attribute.search_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.search_text;
            global::Facebook.Android.Resource.Attribute.show_pictures = global::BRITEVEX.Android.Renvatra.Resource.Attribute.show_pictures;
            global::Facebook.Android.Resource.Attribute.show_search_box = global::BRITEVEX.Android.Renvatra.Resource.Attribute.show_search_box;
            global::Facebook.Android.Resource.Attribute.show_title_bar = global::BRITEVEX.Android.Renvatra.Resource.Attribute.show_title_bar;
            global::Facebook.Android.Resource.Attribute.style = global::BRITEVEX.Android.Renvatra.Resource.Attribute.style;
            global::Facebook.Android.Resource.Attribute.title_bar_background = global::BRITEVEX.Android.Renvatra.Resource.Attribute.title_bar_background;
            global::Facebook.Android.Resource.Attribute.title_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.title_text;
            global::Facebook.Android.Resource.Color.com_facebook_blue = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_blue;
            global::Facebook.Android.Resource.Color.com_facebook_likeboxcountview_border_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_likeboxcountview_border_color;
            global::Facebook.Android.Resource.Color.com_facebook_likeboxcountview_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_likeboxcountview_text_color;
            global::Facebook.Android.Resource.Color.com_facebook_likebutton_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_likebutton_text_color;
            global::Facebook.Android.Resource.Color.com_facebook_likeview_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_likeview_text_color;
            global::Facebook.Android.Resource.Color.com_facebook_loginview_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_loginview_text_color;
            global::Facebook.Android.Resource.Color.com_facebook_picker_search_bar_background = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_picker_search_bar_background;
            global::Facebook.Android.Resource.Color.com_facebook_picker_search_bar_text = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_picker_search_bar_text;
            global::Facebook.Android.Resource.Color.com_facebook_usersettingsfragment_connected_shadow_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_usersettingsfragment_connected_shadow_color;
            global::Facebook.Android.Resource.Color.com_facebook_usersettingsfragment_connected_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_usersettingsfragment_connected_text_color;
            global::Facebook.Android.Resource.Color.com_facebook_usersettingsfragment_not_connected_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_usersettingsfragment_not_connected_text_color;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeboxcountview_border_radius = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_border_radius;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeboxcountview_border_width = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_border_width;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeboxcountview_caret_height = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_caret_height;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeboxcountview_caret_width = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_caret_width;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeboxcountview_text_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_text_padding;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeboxcountview_text_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_text_size;
            global::Facebook.Android.Resource.Dimension.com_facebook_likebutton_compound_drawable_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_compound_drawable_padding;
            global::Facebook.Android.Resource.Dimension.com_facebook_likebutton_padding_bottom = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_padding_bottom;
            global::Facebook.Android.Resource.Dimension.com_facebook_likebutton_padding_left = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_padding_left;
            global::Facebook.Android.Resource.Dimension.com_facebook_likebutton_padding_right = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_padding_right;
            global::Facebook.Android.Resource.Dimension.com_facebook_likebutton_padding_top = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_padding_top;
            global::Facebook.Android.Resource.Dimension.com_facebook_likebutton_text_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_text_size;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeview_edge_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeview_edge_padding;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeview_internal_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeview_internal_padding;
            global::Facebook.Android.Resource.Dimension.com_facebook_likeview_text_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeview_text_size;
            global::Facebook.Android.Resource.Dimension.com_facebook_loginview_compound_drawable_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_compound_drawable_padding;
            global::Facebook.Android.Resource.Dimension.com_facebook_loginview_padding_bottom = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_padding_bottom;
            global::Facebook.Android.Resource.Dimension.com_facebook_loginview_padding_left = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_padding_left;
            global::Facebook.Android.Resource.Dimension.com_facebook_loginview_padding_right = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_padding_right;
            global::Facebook.Android.Resource.Dimension.com_facebook_loginview_padding_top = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_padding_top;
            global::Facebook.Android.Resource.Dimension.com_facebook_loginview_text_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_text_size;
            global::Facebook.Android.Resource.Dimension.com_facebook_picker_divider_width = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_picker_divider_width;
            global::Facebook.Android.Resource.Dimension.com_facebook_picker_place_image_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_picker_place_image_size;
            global::Facebook.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_large = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_profilepictureview_preset_size_large;
            global::Facebook.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_normal = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_profilepictureview_preset_size_normal;
            global::Facebook.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_small = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_profilepictureview_preset_size_small;
            global::Facebook.Android.Resource.Dimension.com_facebook_tooltip_horizontal_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_tooltip_horizontal_padding;
            global::Facebook.Android.Resource.Dimension.com_facebook_usersettingsfragment_profile_picture_height = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_usersettingsfragment_profile_picture_height;
            global::Facebook.Android.Resource.Dimension.com_facebook_usersettingsfragment_profile_picture_width = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_usersettingsfragment_profile_picture_width;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_blue = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_blue;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_blue_focused = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_blue_focused;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_blue_normal = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_blue_normal;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_blue_pressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_blue_pressed;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_check = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_check;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_check_off = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_check_off;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_check_on = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_check_on;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_grey_focused = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_grey_focused;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_grey_normal = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_grey_normal;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_grey_pressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_grey_pressed;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_like = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_like_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_background;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_like_background_selected = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_background_selected;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_like_icon = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_icon;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_like_icon_selected = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_icon_selected;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_like_pressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_pressed;
            global::Facebook.Android.Resource.Drawable.com_facebook_button_like_selected = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_selected;
            global::Facebook.Android.Resource.Drawable.com_facebook_close = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_close;
            global::Facebook.Android.Resource.Drawable.com_facebook_inverse_icon = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_inverse_icon;
            global::Facebook.Android.Resource.Drawable.com_facebook_list_divider = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_list_divider;
            global::Facebook.Android.Resource.Drawable.com_facebook_list_section_header_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_list_section_header_background;
            global::Facebook.Android.Resource.Drawable.com_facebook_loginbutton_silver = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_loginbutton_silver;
            global::Facebook.Android.Resource.Drawable.com_facebook_logo = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_logo;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_default_separator_color = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_default_separator_color;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_item_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_item_background;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_list_focused = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_focused;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_list_longpressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_longpressed;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_list_pressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_pressed;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_list_selector = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_selector;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_list_selector_background_transition = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_selector_background_transition;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_list_selector_disabled = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_selector_disabled;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_magnifier = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_magnifier;
            global::Facebook.Android.Resource.Drawable.com_facebook_picker_top_button = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_top_button;
            global::Facebook.Android.Resource.Drawable.com_facebook_place_default_icon = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_place_default_icon;
            global::Facebook.Android.Resource.Drawable.com_facebook_profile_default_icon = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_profile_default_icon;
            global::Facebook.Android.Resource.Drawable.com_facebook_profile_picture_blank_portrait = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_profile_picture_blank_portrait;
            global::Facebook.Android.Resource.Drawable.com_facebook_profile_picture_blank_square = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_profile_picture_blank_square;
            global::Facebook.Android.Resource.Drawable.com_facebook_tooltip_black_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_black_background;
            global::Facebook.Android.Resource.Drawable.com_facebook_tooltip_black_bottomnub = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_black_bottomnub;
            global::Facebook.Android.Resource.Drawable.com_facebook_tooltip_black_topnub = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_black_topnub;
            global::Facebook.Android.Resource.Drawable.com_facebook_tooltip_black_xout = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_black_xout;
            global::Facebook.Android.Resource.Drawable.com_facebook_tooltip_blue_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_blue_background;
            global::Facebook.Android.Resource.Drawable.com_facebook_tooltip_blue_bottomnub = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_blue_bottomnub;
            global::Facebook.Android.Resource.Drawable.com_facebook_tooltip_blue_topnub = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_blue_topnub;
            global::Facebook.Android.Resource.Drawable.com_facebook_tooltip_blue_xout = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_blue_xout;
            global::Facebook.Android.Resource.Drawable.com_facebook_top_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_top_background;
            global::Facebook.Android.Resource.Drawable.com_facebook_top_button = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_top_button;
            global::Facebook.Android.Resource.Drawable.com_facebook_usersettingsfragment_background_gradient = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_usersettingsfragment_background_gradient;
            global::Facebook.Android.Resource.Id.bottom = global::BRITEVEX.Android.Renvatra.Resource.Id.bottom;
            global::Facebook.Android.Resource.Id.box_count = global::BRITEVEX.Android.Renvatra.Resource.Id.box_count;
            global::Facebook.Android.Resource.Id.button = global::BRITEVEX.Android.Renvatra.Resource.Id.button;
            global::Facebook.Android.Resource.Id.center = global::BRITEVEX.Android.Renvatra.Resource.Id.center;
            global::Facebook.Android.Resource.Id.com_facebook_body_frame = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_body_frame;
            global::Facebook.Android.Resource.Id.com_facebook_button_xout = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_button_xout;
            global::Facebook.Android.Resource.Id.com_facebook_login_activity_progress_bar = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_login_activity_progress_bar;
            global::Facebook.Android.Resource.Id.com_facebook_picker_activity_circle = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_activity_circle;
            global::Facebook.Android.Resource.Id.com_facebook_picker_checkbox = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_checkbox;
            global::Facebook.Android.Resource.Id.com_facebook_picker_checkbox_stub = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_checkbox_stub;
            global::Facebook.Android.Resource.Id.com_facebook_picker_divider = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_divider;
            global::Facebook.Android.Resource.Id.com_facebook_picker_done_button = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_done_button;
            global::Facebook.Android.Resource.Id.com_facebook_picker_image = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_image;
            global::Facebook.Android.Resource.Id.com_facebook_picker_list_section_header = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_list_section_header;
            global::Facebook.Android.Resource.Id.com_facebook_picker_list_view = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_list_view;
            global::Facebook.Android.Resource.Id.com_facebook_picker_profile_pic_stub = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_profile_pic_stub;
            global::Facebook.Android.Resource.Id.com_facebook_picker_row_activity_circle = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_row_activity_circle;
            global::Facebook.Android.Resource.Id.com_facebook_picker_search_text = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_search_text;
            global::Facebook.Android.Resource.Id.com_facebook_picker_title = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_title;
            global::Facebook.Android.Resource.Id.com_facebook_picker_title_bar = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_title_bar;
            global::Facebook.Android.Resource.Id.com_facebook_picker_title_bar_stub = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_title_bar_stub;
            global::Facebook.Android.Resource.Id.com_facebook_picker_top_bar = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_top_bar;
            global::Facebook.Android.Resource.Id.com_facebook_search_bar_view = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_search_bar_view;
            global::Facebook.Android.Resource.Id.com_facebook_tooltip_bubble_view_bottom_pointer = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_tooltip_bubble_view_bottom_pointer;
            global::Facebook.Android.Resource.Id.com_facebook_tooltip_bubble_view_text_body = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_tooltip_bubble_view_text_body;
            global::Facebook.Android.Resource.Id.com_facebook_tooltip_bubble_view_top_pointer = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_tooltip_bubble_view_top_pointer;
            global::Facebook.Android.Resource.Id.com_facebook_usersettingsfragment_login_button = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_usersettingsfragment_login_button;
            global::Facebook.Android.Resource.Id.com_facebook_usersettingsfragment_logo_image = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_usersettingsfragment_logo_image;
            global::Facebook.Android.Resource.Id.com_facebook_usersettingsfragment_profile_name = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_usersettingsfragment_profile_name;
            global::Facebook.Android.Resource.Id.inline = global::BRITEVEX.Android.Renvatra.Resource.Id.inline;
            global::Facebook.Android.Resource.Id.large = global::BRITEVEX.Android.Renvatra.Resource.Id.large;
            global::Facebook.Android.Resource.Id.left = global::BRITEVEX.Android.Renvatra.Resource.Id.left;
            global::Facebook.Android.Resource.Id.normal = global::BRITEVEX.Android.Renvatra.Resource.Id.normal;
            global::Facebook.Android.Resource.Id.picker_subtitle = global::BRITEVEX.Android.Renvatra.Resource.Id.picker_subtitle;
            global::Facebook.Android.Resource.Id.right = global::BRITEVEX.Android.Renvatra.Resource.Id.right;
            global::Facebook.Android.Resource.Id.small = global::BRITEVEX.Android.Renvatra.Resource.Id.small;
            global::Facebook.Android.Resource.Id.standard = global::BRITEVEX.Android.Renvatra.Resource.Id.standard;
            global::Facebook.Android.Resource.Id.top = global::BRITEVEX.Android.Renvatra.Resource.Id.top;
            global::Facebook.Android.Resource.Layout.com_facebook_friendpickerfragment = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_friendpickerfragment;
            global::Facebook.Android.Resource.Layout.com_facebook_login_activity_layout = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_login_activity_layout;
            global::Facebook.Android.Resource.Layout.com_facebook_picker_activity_circle_row = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_activity_circle_row;
            global::Facebook.Android.Resource.Layout.com_facebook_picker_checkbox = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_checkbox;
            global::Facebook.Android.Resource.Layout.com_facebook_picker_image = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_image;
            global::Facebook.Android.Resource.Layout.com_facebook_picker_list_row = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_list_row;
            global::Facebook.Android.Resource.Layout.com_facebook_picker_list_section_header = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_list_section_header;
            global::Facebook.Android.Resource.Layout.com_facebook_picker_search_box = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_search_box;
            global::Facebook.Android.Resource.Layout.com_facebook_picker_title_bar = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_title_bar;
            global::Facebook.Android.Resource.Layout.com_facebook_picker_title_bar_stub = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_title_bar_stub;
            global::Facebook.Android.Resource.Layout.com_facebook_placepickerfragment = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_placepickerfragment;
            global::Facebook.Android.Resource.Layout.com_facebook_placepickerfragment_list_row = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_placepickerfragment_list_row;
            global::Facebook.Android.Resource.Layout.com_facebook_search_bar_layout = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_search_bar_layout;
            global::Facebook.Android.Resource.Layout.com_facebook_tooltip_bubble = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_tooltip_bubble;
            global::Facebook.Android.Resource.Layout.com_facebook_usersettingsfragment = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_usersettingsfragment;
            global::Facebook.Android.Resource.String.com_facebook_choose_friends = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_choose_friends;
            global::Facebook.Android.Resource.String.com_facebook_dialogloginactivity_ok_button = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_dialogloginactivity_ok_button;
            global::Facebook.Android.Resource.String.com_facebook_image_download_unknown_error = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_image_download_unknown_error;
            global::Facebook.Android.Resource.String.com_facebook_internet_permission_error_message = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_internet_permission_error_message;
            global::Facebook.Android.Resource.String.com_facebook_internet_permission_error_title = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_internet_permission_error_title;
            global::Facebook.Android.Resource.String.com_facebook_like_button_liked = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_like_button_liked;
            global::Facebook.Android.Resource.String.com_facebook_like_button_not_liked = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_like_button_not_liked;
            global::Facebook.Android.Resource.String.com_facebook_loading = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loading;
            global::Facebook.Android.Resource.String.com_facebook_loginview_cancel_action = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_cancel_action;
            global::Facebook.Android.Resource.String.com_facebook_loginview_log_in_button = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_log_in_button;
            global::Facebook.Android.Resource.String.com_facebook_loginview_log_out_action = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_log_out_action;
            global::Facebook.Android.Resource.String.com_facebook_loginview_log_out_button = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_log_out_button;
            global::Facebook.Android.Resource.String.com_facebook_loginview_logged_in_as = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_logged_in_as;
            global::Facebook.Android.Resource.String.com_facebook_loginview_logged_in_using_facebook = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_logged_in_using_facebook;
            global::Facebook.Android.Resource.String.com_facebook_logo_content_description = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_logo_content_description;
            global::Facebook.Android.Resource.String.com_facebook_nearby = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_nearby;
            global::Facebook.Android.Resource.String.com_facebook_picker_done_button_text = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_picker_done_button_text;
            global::Facebook.Android.Resource.String.com_facebook_placepicker_subtitle_catetory_only_format = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_placepicker_subtitle_catetory_only_format;
            global::Facebook.Android.Resource.String.com_facebook_placepicker_subtitle_format = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_placepicker_subtitle_format;
            global::Facebook.Android.Resource.String.com_facebook_placepicker_subtitle_were_here_only_format = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_placepicker_subtitle_were_here_only_format;
            global::Facebook.Android.Resource.String.com_facebook_requesterror_password_changed = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_password_changed;
            global::Facebook.Android.Resource.String.com_facebook_requesterror_permissions = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_permissions;
            global::Facebook.Android.Resource.String.com_facebook_requesterror_reconnect = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_reconnect;
            global::Facebook.Android.Resource.String.com_facebook_requesterror_relogin = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_relogin;
            global::Facebook.Android.Resource.String.com_facebook_requesterror_web_login = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_web_login;
            global::Facebook.Android.Resource.String.com_facebook_tooltip_default = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_tooltip_default;
            global::Facebook.Android.Resource.String.com_facebook_usersettingsfragment_log_in_button = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_usersettingsfragment_log_in_button;
            global::Facebook.Android.Resource.String.com_facebook_usersettingsfragment_logged_in = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_usersettingsfragment_logged_in;
            global::Facebook.Android.Resource.String.com_facebook_usersettingsfragment_not_logged_in = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_usersettingsfragment_not_logged_in;
            global::Facebook.Android.Resource.Style.com_facebook_loginview_default_style = global::BRITEVEX.Android.Renvatra.Resource.Style.com_facebook_loginview_default_style;
            global::Facebook.Android.Resource.Style.com_facebook_loginview_silver_style = global::BRITEVEX.Android.Renvatra.Resource.Style.com_facebook_loginview_silver_style;
            global::Facebook.Android.Resource.Style.tooltip_bubble_text = global::BRITEVEX.Android.Renvatra.Resource.Style.tooltip_bubble_text;
            global::Facebook.Android.Resource.Styleable.com_facebook_friend_picker_fragment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_friend_picker_fragment;
            global::Facebook.Android.Resource.Styleable.com_facebook_friend_picker_fragment_multi_select = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_friend_picker_fragment_multi_select;
            global::Facebook.Android.Resource.Styleable.com_facebook_like_view = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view;
            global::Facebook.Android.Resource.Styleable.com_facebook_like_view_auxiliary_view_position = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_auxiliary_view_position;
            global::Facebook.Android.Resource.Styleable.com_facebook_like_view_foreground_color = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_foreground_color;
            global::Facebook.Android.Resource.Styleable.com_facebook_like_view_horizontal_alignment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_horizontal_alignment;
            global::Facebook.Android.Resource.Styleable.com_facebook_like_view_object_id = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_object_id;
            global::Facebook.Android.Resource.Styleable.com_facebook_like_view_style = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_style;
            global::Facebook.Android.Resource.Styleable.com_facebook_login_view = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view;
            global::Facebook.Android.Resource.Styleable.com_facebook_login_view_confirm_logout = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view_confirm_logout;
            global::Facebook.Android.Resource.Styleable.com_facebook_login_view_fetch_user_info = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view_fetch_user_info;
            global::Facebook.Android.Resource.Styleable.com_facebook_login_view_login_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view_login_text;
            global::Facebook.Android.Resource.Styleable.com_facebook_login_view_logout_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view_logout_text;
            global::Facebook.Android.Resource.Styleable.com_facebook_picker_fragment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment;
            global::Facebook.Android.Resource.Styleable.com_facebook_picker_fragment_done_button_background = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_done_button_background;
            global::Facebook.Android.Resource.Styleable.com_facebook_picker_fragment_done_button_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_done_button_text;
            global::Facebook.Android.Resource.Styleable.com_facebook_picker_fragment_extra_fields = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_extra_fields;
            global::Facebook.Android.Resource.Styleable.com_facebook_picker_fragment_show_pictures = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_show_pictures;
            global::Facebook.Android.Resource.Styleable.com_facebook_picker_fragment_show_title_bar = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_show_title_bar;
            global::Facebook.Android.Resource.Styleable.com_facebook_picker_fragment_title_bar_background = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_title_bar_background;
            global::Facebook.Android.Resource.Styleable.com_facebook_picker_fragment_title_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_title_text;
            global::Facebook.Android.Resource.Styleable.com_facebook_place_picker_fragment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment;
            global::Facebook.Android.Resource.Styleable.com_facebook_place_picker_fragment_radius_in_meters = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment_radius_in_meters;
            global::Facebook.Android.Resource.Styleable.com_facebook_place_picker_fragment_results_limit = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment_results_limit;
            global::Facebook.Android.Resource.Styleable.com_facebook_place_picker_fragment_search_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment_search_text;
            global::Facebook.Android.Resource.Styleable.com_facebook_place_picker_fragment_show_search_box = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment_show_search_box;
            global::Facebook.Android.Resource.Styleable.com_facebook_profile_picture_view = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_profile_picture_view;
            global::Facebook.Android.Resource.Styleable.com_facebook_profile_picture_view_is_cropped = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_profile_picture_view_is_cropped;
            global::Facebook.Android.Resource.Styleable.com_facebook_profile_picture_view_preset_size = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_profile_picture_view_preset_size;
            // Attribute
            global::BRITEVEX.Android.Common.Resource.Attribute.adSize = global::BRITEVEX.Android.Renvatra.Resource.Attribute.adSize;
            global::BRITEVEX.Android.Common.Resource.Attribute.adSizes = global::BRITEVEX.Android.Renvatra.Resource.Attribute.adSizes;
            global::BRITEVEX.Android.Common.Resource.Attribute.adUnitId = global::BRITEVEX.Android.Renvatra.Resource.Attribute.adUnitId;
            global::BRITEVEX.Android.Common.Resource.Attribute.appTheme = global::BRITEVEX.Android.Renvatra.Resource.Attribute.appTheme;
            global::BRITEVEX.Android.Common.Resource.Attribute.auxiliary_view_position = global::BRITEVEX.Android.Renvatra.Resource.Attribute.auxiliary_view_position;
            global::BRITEVEX.Android.Common.Resource.Attribute.buyButtonAppearance = global::BRITEVEX.Android.Renvatra.Resource.Attribute.buyButtonAppearance;
            global::BRITEVEX.Android.Common.Resource.Attribute.buyButtonHeight = global::BRITEVEX.Android.Renvatra.Resource.Attribute.buyButtonHeight;
            global::BRITEVEX.Android.Common.Resource.Attribute.buyButtonText = global::BRITEVEX.Android.Renvatra.Resource.Attribute.buyButtonText;
            global::BRITEVEX.Android.Common.Resource.Attribute.buyButtonWidth = global::BRITEVEX.Android.Renvatra.Resource.Attribute.buyButtonWidth;
            global::BRITEVEX.Android.Common.Resource.Attribute.cameraBearing = global::BRITEVEX.Android.Renvatra.Resource.Attribute.cameraBearing;
            global::BRITEVEX.Android.Common.Resource.Attribute.cameraTargetLat = global::BRITEVEX.Android.Renvatra.Resource.Attribute.cameraTargetLat;
            global::BRITEVEX.Android.Common.Resource.Attribute.cameraTargetLng = global::BRITEVEX.Android.Renvatra.Resource.Attribute.cameraTargetLng;
            global::BRITEVEX.Android.Common.Resource.Attribute.cameraTilt = global::BRITEVEX.Android.Renvatra.Resource.Attribute.cameraTilt;
            global::BRITEVEX.Android.Common.Resource.Attribute.cameraZoom = global::BRITEVEX.Android.Renvatra.Resource.Attribute.cameraZoom;
            global::BRITEVEX.Android.Common.Resource.Attribute.circleCrop = global::BRITEVEX.Android.Renvatra.Resource.Attribute.circleCrop;
            global::BRITEVEX.Android.Common.Resource.Attribute.confirm_logout = global::BRITEVEX.Android.Renvatra.Resource.Attribute.confirm_logout;
            global::BRITEVEX.Android.Common.Resource.Attribute.done_button_background = global::BRITEVEX.Android.Renvatra.Resource.Attribute.done_button_background;
            global::BRITEVEX.Android.Common.Resource.Attribute.done_button_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.done_button_text;
            global::BRITEVEX.Android.Common.Resource.Attribute.environment = global::BRITEVEX.Android.Renvatra.Resource.Attribute.environment;
            global::BRITEVEX.Android.Common.Resource.Attribute.extra_fields = global::BRITEVEX.Android.Renvatra.Resource.Attribute.extra_fields;
            global::BRITEVEX.Android.Common.Resource.Attribute.fetch_user_info = global::BRITEVEX.Android.Renvatra.Resource.Attribute.fetch_user_info;
            global::BRITEVEX.Android.Common.Resource.Attribute.foreground_color = global::BRITEVEX.Android.Renvatra.Resource.Attribute.foreground_color;
            global::BRITEVEX.Android.Common.Resource.Attribute.fragmentMode = global::BRITEVEX.Android.Renvatra.Resource.Attribute.fragmentMode;
            global::BRITEVEX.Android.Common.Resource.Attribute.fragmentStyle = global::BRITEVEX.Android.Renvatra.Resource.Attribute.fragmentStyle;
            global::BRITEVEX.Android.Common.Resource.Attribute.horizontal_alignment = global::BRITEVEX.Android.Renvatra.Resource.Attribute.horizontal_alignment;
            global::BRITEVEX.Android.Common.Resource.Attribute.imageAspectRatio = global::BRITEVEX.Android.Renvatra.Resource.Attribute.imageAspectRatio;
            global::BRITEVEX.Android.Common.Resource.Attribute.imageAspectRatioAdjust = global::BRITEVEX.Android.Renvatra.Resource.Attribute.imageAspectRatioAdjust;
            global::BRITEVEX.Android.Common.Resource.Attribute.is_cropped = global::BRITEVEX.Android.Renvatra.Resource.Attribute.is_cropped;
            global::BRITEVEX.Android.Common.Resource.Attribute.liteMode = global::BRITEVEX.Android.Renvatra.Resource.Attribute.liteMode;
            global::BRITEVEX.Android.Common.Resource.Attribute.login_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.login_text;
            global::BRITEVEX.Android.Common.Resource.Attribute.logout_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.logout_text;
            global::BRITEVEX.Android.Common.Resource.Attribute.mapType = global::BRITEVEX.Android.Renvatra.Resource.Attribute.mapType;
            global::BRITEVEX.Android.Common.Resource.Attribute.maskedWalletDetailsBackground = global::BRITEVEX.Android.Renvatra.Resource.Attribute.maskedWalletDetailsBackground;
            global::BRITEVEX.Android.Common.Resource.Attribute.maskedWalletDetailsButtonBackground = global::BRITEVEX.Android.Renvatra.Resource.Attribute.maskedWalletDetailsButtonBackground;
            global::BRITEVEX.Android.Common.Resource.Attribute.maskedWalletDetailsButtonTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Attribute.maskedWalletDetailsButtonTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Attribute.maskedWalletDetailsHeaderTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Attribute.maskedWalletDetailsHeaderTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Attribute.maskedWalletDetailsLogoImageType = global::BRITEVEX.Android.Renvatra.Resource.Attribute.maskedWalletDetailsLogoImageType;
            global::BRITEVEX.Android.Common.Resource.Attribute.maskedWalletDetailsLogoTextColor = global::BRITEVEX.Android.Renvatra.Resource.Attribute.maskedWalletDetailsLogoTextColor;
            global::BRITEVEX.Android.Common.Resource.Attribute.maskedWalletDetailsTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Attribute.maskedWalletDetailsTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Attribute.multi_select = global::BRITEVEX.Android.Renvatra.Resource.Attribute.multi_select;
            global::BRITEVEX.Android.Common.Resource.Attribute.object_id = global::BRITEVEX.Android.Renvatra.Resource.Attribute.object_id;
            global::BRITEVEX.Android.Common.Resource.Attribute.preset_size = global::BRITEVEX.Android.Renvatra.Resource.Attribute.preset_size;
            global::BRITEVEX.Android.Common.Resource.Attribute.radius_in_meters = global::BRITEVEX.Android.Renvatra.Resource.Attribute.radius_in_meters;
            global::BRITEVEX.Android.Common.Resource.Attribute.results_limit = global::BRITEVEX.Android.Renvatra.Resource.Attribute.results_limit;
            global::BRITEVEX.Android.Common.Resource.Attribute.search_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.search_text;
            global::BRITEVEX.Android.Common.Resource.Attribute.show_pictures = global::BRITEVEX.Android.Renvatra.Resource.Attribute.show_pictures;
            global::BRITEVEX.Android.Common.Resource.Attribute.show_search_box = global::BRITEVEX.Android.Renvatra.Resource.Attribute.show_search_box;
            global::BRITEVEX.Android.Common.Resource.Attribute.show_title_bar = global::BRITEVEX.Android.Renvatra.Resource.Attribute.show_title_bar;
            global::BRITEVEX.Android.Common.Resource.Attribute.style = global::BRITEVEX.Android.Renvatra.Resource.Attribute.style;
            global::BRITEVEX.Android.Common.Resource.Attribute.title_bar_background = global::BRITEVEX.Android.Renvatra.Resource.Attribute.title_bar_background;
            global::BRITEVEX.Android.Common.Resource.Attribute.title_text = global::BRITEVEX.Android.Renvatra.Resource.Attribute.title_text;
            global::BRITEVEX.Android.Common.Resource.Attribute.uiCompass = global::BRITEVEX.Android.Renvatra.Resource.Attribute.uiCompass;
            global::BRITEVEX.Android.Common.Resource.Attribute.uiMapToolbar = global::BRITEVEX.Android.Renvatra.Resource.Attribute.uiMapToolbar;
            global::BRITEVEX.Android.Common.Resource.Attribute.uiRotateGestures = global::BRITEVEX.Android.Renvatra.Resource.Attribute.uiRotateGestures;
            global::BRITEVEX.Android.Common.Resource.Attribute.uiScrollGestures = global::BRITEVEX.Android.Renvatra.Resource.Attribute.uiScrollGestures;
            global::BRITEVEX.Android.Common.Resource.Attribute.uiTiltGestures = global::BRITEVEX.Android.Renvatra.Resource.Attribute.uiTiltGestures;
            global::BRITEVEX.Android.Common.Resource.Attribute.uiZoomControls = global::BRITEVEX.Android.Renvatra.Resource.Attribute.uiZoomControls;
            global::BRITEVEX.Android.Common.Resource.Attribute.uiZoomGestures = global::BRITEVEX.Android.Renvatra.Resource.Attribute.uiZoomGestures;
            global::BRITEVEX.Android.Common.Resource.Attribute.useViewLifecycle = global::BRITEVEX.Android.Renvatra.Resource.Attribute.useViewLifecycle;
            global::BRITEVEX.Android.Common.Resource.Attribute.zOrderOnTop = global::BRITEVEX.Android.Renvatra.Resource.Attribute.zOrderOnTop;
            // Color
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_blue = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_blue;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_likeboxcountview_border_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_likeboxcountview_border_color;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_likeboxcountview_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_likeboxcountview_text_color;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_likebutton_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_likebutton_text_color;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_likeview_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_likeview_text_color;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_loginview_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_loginview_text_color;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_picker_search_bar_background = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_picker_search_bar_background;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_picker_search_bar_text = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_picker_search_bar_text;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_usersettingsfragment_connected_shadow_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_usersettingsfragment_connected_shadow_color;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_usersettingsfragment_connected_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_usersettingsfragment_connected_text_color;
            global::BRITEVEX.Android.Common.Resource.Color.com_facebook_usersettingsfragment_not_connected_text_color = global::BRITEVEX.Android.Renvatra.Resource.Color.com_facebook_usersettingsfragment_not_connected_text_color;
            global::BRITEVEX.Android.Common.Resource.Color.common_action_bar_splitter = global::BRITEVEX.Android.Renvatra.Resource.Color.common_action_bar_splitter;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_dark_text_default = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_dark_text_default;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_dark_text_disabled = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_dark_text_disabled;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_dark_text_focused = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_dark_text_focused;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_dark_text_pressed = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_dark_text_pressed;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_default_background = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_default_background;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_light_text_default = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_light_text_default;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_light_text_disabled = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_light_text_disabled;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_light_text_focused = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_light_text_focused;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_light_text_pressed = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_light_text_pressed;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_text_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_text_dark;
            global::BRITEVEX.Android.Common.Resource.Color.common_signin_btn_text_light = global::BRITEVEX.Android.Renvatra.Resource.Color.common_signin_btn_text_light;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_bright_foreground_disabled_holo_light = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_bright_foreground_disabled_holo_light;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_bright_foreground_holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_bright_foreground_holo_dark;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_bright_foreground_holo_light = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_bright_foreground_holo_light;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_dim_foreground_disabled_holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_dim_foreground_disabled_holo_dark;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_dim_foreground_holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_dim_foreground_holo_dark;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_dim_foreground_inverse_disabled_holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_dim_foreground_inverse_disabled_holo_dark;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_dim_foreground_inverse_holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_dim_foreground_inverse_holo_dark;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_highlighted_text_holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_highlighted_text_holo_dark;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_highlighted_text_holo_light = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_highlighted_text_holo_light;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_hint_foreground_holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_hint_foreground_holo_dark;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_hint_foreground_holo_light = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_hint_foreground_holo_light;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_holo_blue_light = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_holo_blue_light;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_link_text_light = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_link_text_light;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_primary_text_holo_light = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_primary_text_holo_light;
            global::BRITEVEX.Android.Common.Resource.Color.wallet_secondary_text_holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Color.wallet_secondary_text_holo_dark;
            // Dimension
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeboxcountview_border_radius = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_border_radius;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeboxcountview_border_width = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_border_width;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeboxcountview_caret_height = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_caret_height;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeboxcountview_caret_width = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_caret_width;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeboxcountview_text_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_text_padding;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeboxcountview_text_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeboxcountview_text_size;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likebutton_compound_drawable_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_compound_drawable_padding;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likebutton_padding_bottom = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_padding_bottom;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likebutton_padding_left = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_padding_left;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likebutton_padding_right = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_padding_right;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likebutton_padding_top = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_padding_top;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likebutton_text_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likebutton_text_size;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeview_edge_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeview_edge_padding;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeview_internal_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeview_internal_padding;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_likeview_text_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_likeview_text_size;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_loginview_compound_drawable_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_compound_drawable_padding;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_loginview_padding_bottom = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_padding_bottom;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_loginview_padding_left = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_padding_left;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_loginview_padding_right = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_padding_right;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_loginview_padding_top = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_padding_top;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_loginview_text_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_loginview_text_size;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_picker_divider_width = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_picker_divider_width;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_picker_place_image_size = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_picker_place_image_size;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_profilepictureview_preset_size_large = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_profilepictureview_preset_size_large;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_profilepictureview_preset_size_normal = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_profilepictureview_preset_size_normal;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_profilepictureview_preset_size_small = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_profilepictureview_preset_size_small;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_tooltip_horizontal_padding = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_tooltip_horizontal_padding;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_usersettingsfragment_profile_picture_height = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_usersettingsfragment_profile_picture_height;
            global::BRITEVEX.Android.Common.Resource.Dimension.com_facebook_usersettingsfragment_profile_picture_width = global::BRITEVEX.Android.Renvatra.Resource.Dimension.com_facebook_usersettingsfragment_profile_picture_width;
            // Drawable
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_blue = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_blue;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_blue_focused = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_blue_focused;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_blue_normal = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_blue_normal;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_blue_pressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_blue_pressed;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_check = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_check;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_check_off = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_check_off;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_check_on = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_check_on;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_grey_focused = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_grey_focused;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_grey_normal = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_grey_normal;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_grey_pressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_grey_pressed;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_like = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_like_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_background;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_like_background_selected = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_background_selected;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_like_icon = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_icon;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_like_icon_selected = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_icon_selected;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_like_pressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_pressed;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_button_like_selected = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_button_like_selected;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_close = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_close;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_inverse_icon = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_inverse_icon;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_list_divider = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_list_divider;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_list_section_header_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_list_section_header_background;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_loginbutton_silver = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_loginbutton_silver;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_logo = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_logo;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_default_separator_color = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_default_separator_color;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_item_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_item_background;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_list_focused = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_focused;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_list_longpressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_longpressed;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_list_pressed = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_pressed;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_list_selector = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_selector;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_list_selector_background_transition = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_selector_background_transition;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_list_selector_disabled = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_list_selector_disabled;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_magnifier = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_magnifier;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_picker_top_button = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_picker_top_button;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_place_default_icon = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_place_default_icon;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_profile_default_icon = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_profile_default_icon;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_profile_picture_blank_portrait = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_profile_picture_blank_portrait;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_profile_picture_blank_square = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_profile_picture_blank_square;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_tooltip_black_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_black_background;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_tooltip_black_bottomnub = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_black_bottomnub;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_tooltip_black_topnub = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_black_topnub;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_tooltip_black_xout = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_black_xout;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_tooltip_blue_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_blue_background;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_tooltip_blue_bottomnub = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_blue_bottomnub;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_tooltip_blue_topnub = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_blue_topnub;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_tooltip_blue_xout = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_tooltip_blue_xout;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_top_background = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_top_background;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_top_button = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_top_button;
            global::BRITEVEX.Android.Common.Resource.Drawable.com_facebook_usersettingsfragment_background_gradient = global::BRITEVEX.Android.Renvatra.Resource.Drawable.com_facebook_usersettingsfragment_background_gradient;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_full_open_on_phone = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_full_open_on_phone;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_ic_googleplayservices = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_ic_googleplayservices;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_disabled_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_disabled_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_disabled_focus_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_disabled_focus_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_disabled_focus_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_disabled_focus_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_disabled_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_disabled_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_focus_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_focus_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_focus_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_focus_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_normal_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_normal_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_normal_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_normal_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_pressed_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_pressed_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_icon_pressed_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_icon_pressed_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_disabled_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_disabled_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_disabled_focus_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_disabled_focus_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_disabled_focus_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_disabled_focus_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_disabled_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_disabled_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_focus_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_focus_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_focus_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_focus_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_normal_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_normal_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_normal_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_normal_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_pressed_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_pressed_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.common_signin_btn_text_pressed_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.common_signin_btn_text_pressed_light;
            global::BRITEVEX.Android.Common.Resource.Drawable.ic_plusone_medium_off_client = global::BRITEVEX.Android.Renvatra.Resource.Drawable.ic_plusone_medium_off_client;
            global::BRITEVEX.Android.Common.Resource.Drawable.ic_plusone_small_off_client = global::BRITEVEX.Android.Renvatra.Resource.Drawable.ic_plusone_small_off_client;
            global::BRITEVEX.Android.Common.Resource.Drawable.ic_plusone_standard_off_client = global::BRITEVEX.Android.Renvatra.Resource.Drawable.ic_plusone_standard_off_client;
            global::BRITEVEX.Android.Common.Resource.Drawable.ic_plusone_tall_off_client = global::BRITEVEX.Android.Renvatra.Resource.Drawable.ic_plusone_tall_off_client;
            global::BRITEVEX.Android.Common.Resource.Drawable.powered_by_google_dark = global::BRITEVEX.Android.Renvatra.Resource.Drawable.powered_by_google_dark;
            global::BRITEVEX.Android.Common.Resource.Drawable.powered_by_google_light = global::BRITEVEX.Android.Renvatra.Resource.Drawable.powered_by_google_light;
            // Id
            global::BRITEVEX.Android.Common.Resource.Id.adjust_height = global::BRITEVEX.Android.Renvatra.Resource.Id.adjust_height;
            global::BRITEVEX.Android.Common.Resource.Id.adjust_width = global::BRITEVEX.Android.Renvatra.Resource.Id.adjust_width;
            global::BRITEVEX.Android.Common.Resource.Id.book_now = global::BRITEVEX.Android.Renvatra.Resource.Id.book_now;
            global::BRITEVEX.Android.Common.Resource.Id.bottom = global::BRITEVEX.Android.Renvatra.Resource.Id.bottom;
            global::BRITEVEX.Android.Common.Resource.Id.box_count = global::BRITEVEX.Android.Renvatra.Resource.Id.box_count;
            global::BRITEVEX.Android.Common.Resource.Id.button = global::BRITEVEX.Android.Renvatra.Resource.Id.button;
            global::BRITEVEX.Android.Common.Resource.Id.buyButton = global::BRITEVEX.Android.Renvatra.Resource.Id.buyButton;
            global::BRITEVEX.Android.Common.Resource.Id.buy_now = global::BRITEVEX.Android.Renvatra.Resource.Id.buy_now;
            global::BRITEVEX.Android.Common.Resource.Id.buy_with_google = global::BRITEVEX.Android.Renvatra.Resource.Id.buy_with_google;
            global::BRITEVEX.Android.Common.Resource.Id.center = global::BRITEVEX.Android.Renvatra.Resource.Id.center;
            global::BRITEVEX.Android.Common.Resource.Id.classic = global::BRITEVEX.Android.Renvatra.Resource.Id.classic;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_body_frame = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_body_frame;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_button_xout = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_button_xout;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_login_activity_progress_bar = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_login_activity_progress_bar;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_activity_circle = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_activity_circle;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_checkbox = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_checkbox;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_checkbox_stub = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_checkbox_stub;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_divider = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_divider;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_done_button = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_done_button;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_image = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_image;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_list_section_header = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_list_section_header;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_list_view = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_list_view;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_profile_pic_stub = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_profile_pic_stub;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_row_activity_circle = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_row_activity_circle;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_search_text = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_search_text;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_title = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_title;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_title_bar = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_title_bar;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_title_bar_stub = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_title_bar_stub;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_picker_top_bar = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_picker_top_bar;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_search_bar_view = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_search_bar_view;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_tooltip_bubble_view_bottom_pointer = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_tooltip_bubble_view_bottom_pointer;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_tooltip_bubble_view_text_body = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_tooltip_bubble_view_text_body;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_tooltip_bubble_view_top_pointer = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_tooltip_bubble_view_top_pointer;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_usersettingsfragment_login_button = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_usersettingsfragment_login_button;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_usersettingsfragment_logo_image = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_usersettingsfragment_logo_image;
            global::BRITEVEX.Android.Common.Resource.Id.com_facebook_usersettingsfragment_profile_name = global::BRITEVEX.Android.Renvatra.Resource.Id.com_facebook_usersettingsfragment_profile_name;
            global::BRITEVEX.Android.Common.Resource.Id.donate_with_google = global::BRITEVEX.Android.Renvatra.Resource.Id.donate_with_google;
            global::BRITEVEX.Android.Common.Resource.Id.grayscale = global::BRITEVEX.Android.Renvatra.Resource.Id.grayscale;
            global::BRITEVEX.Android.Common.Resource.Id.holo_dark = global::BRITEVEX.Android.Renvatra.Resource.Id.holo_dark;
            global::BRITEVEX.Android.Common.Resource.Id.holo_light = global::BRITEVEX.Android.Renvatra.Resource.Id.holo_light;
            global::BRITEVEX.Android.Common.Resource.Id.hybrid = global::BRITEVEX.Android.Renvatra.Resource.Id.hybrid;
            global::BRITEVEX.Android.Common.Resource.Id.inline = global::BRITEVEX.Android.Renvatra.Resource.Id.inline;
            global::BRITEVEX.Android.Common.Resource.Id.large = global::BRITEVEX.Android.Renvatra.Resource.Id.large;
            global::BRITEVEX.Android.Common.Resource.Id.left = global::BRITEVEX.Android.Renvatra.Resource.Id.left;
            global::BRITEVEX.Android.Common.Resource.Id.match_parent = global::BRITEVEX.Android.Renvatra.Resource.Id.match_parent;
            global::BRITEVEX.Android.Common.Resource.Id.monochrome = global::BRITEVEX.Android.Renvatra.Resource.Id.monochrome;
            global::BRITEVEX.Android.Common.Resource.Id.none = global::BRITEVEX.Android.Renvatra.Resource.Id.none;
            global::BRITEVEX.Android.Common.Resource.Id.normal = global::BRITEVEX.Android.Renvatra.Resource.Id.normal;
            global::BRITEVEX.Android.Common.Resource.Id.picker_subtitle = global::BRITEVEX.Android.Renvatra.Resource.Id.picker_subtitle;
            global::BRITEVEX.Android.Common.Resource.Id.production = global::BRITEVEX.Android.Renvatra.Resource.Id.production;
            global::BRITEVEX.Android.Common.Resource.Id.right = global::BRITEVEX.Android.Renvatra.Resource.Id.right;
            global::BRITEVEX.Android.Common.Resource.Id.sandbox = global::BRITEVEX.Android.Renvatra.Resource.Id.sandbox;
            global::BRITEVEX.Android.Common.Resource.Id.satellite = global::BRITEVEX.Android.Renvatra.Resource.Id.satellite;
            global::BRITEVEX.Android.Common.Resource.Id.selectionDetails = global::BRITEVEX.Android.Renvatra.Resource.Id.selectionDetails;
            global::BRITEVEX.Android.Common.Resource.Id.small = global::BRITEVEX.Android.Renvatra.Resource.Id.small;
            global::BRITEVEX.Android.Common.Resource.Id.standard = global::BRITEVEX.Android.Renvatra.Resource.Id.standard;
            global::BRITEVEX.Android.Common.Resource.Id.strict_sandbox = global::BRITEVEX.Android.Renvatra.Resource.Id.strict_sandbox;
            global::BRITEVEX.Android.Common.Resource.Id.terrain = global::BRITEVEX.Android.Renvatra.Resource.Id.terrain;
            global::BRITEVEX.Android.Common.Resource.Id.top = global::BRITEVEX.Android.Renvatra.Resource.Id.top;
            global::BRITEVEX.Android.Common.Resource.Id.wrap_content = global::BRITEVEX.Android.Renvatra.Resource.Id.wrap_content;
            // Integer
            global::BRITEVEX.Android.Common.Resource.Integer.google_play_services_version = global::BRITEVEX.Android.Renvatra.Resource.Integer.google_play_services_version;
            // Layout
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_friendpickerfragment = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_friendpickerfragment;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_login_activity_layout = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_login_activity_layout;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_picker_activity_circle_row = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_activity_circle_row;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_picker_checkbox = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_checkbox;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_picker_image = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_image;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_picker_list_row = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_list_row;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_picker_list_section_header = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_list_section_header;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_picker_search_box = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_search_box;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_picker_title_bar = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_title_bar;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_picker_title_bar_stub = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_picker_title_bar_stub;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_placepickerfragment = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_placepickerfragment;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_placepickerfragment_list_row = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_placepickerfragment_list_row;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_search_bar_layout = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_search_bar_layout;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_tooltip_bubble = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_tooltip_bubble;
            global::BRITEVEX.Android.Common.Resource.Layout.com_facebook_usersettingsfragment = global::BRITEVEX.Android.Renvatra.Resource.Layout.com_facebook_usersettingsfragment;
            // Raw
            global::BRITEVEX.Android.Common.Resource.Raw.gtm_analytics = global::BRITEVEX.Android.Renvatra.Resource.Raw.gtm_analytics;
            // String
            global::BRITEVEX.Android.Common.Resource.String.ApplicationName = global::BRITEVEX.Android.Renvatra.Resource.String.ApplicationName;
            global::BRITEVEX.Android.Common.Resource.String.Hello = global::BRITEVEX.Android.Renvatra.Resource.String.Hello;
            global::BRITEVEX.Android.Common.Resource.String.accept = global::BRITEVEX.Android.Renvatra.Resource.String.accept;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_choose_friends = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_choose_friends;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_dialogloginactivity_ok_button = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_dialogloginactivity_ok_button;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_image_download_unknown_error = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_image_download_unknown_error;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_internet_permission_error_message = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_internet_permission_error_message;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_internet_permission_error_title = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_internet_permission_error_title;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_like_button_liked = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_like_button_liked;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_like_button_not_liked = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_like_button_not_liked;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_loading = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loading;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_loginview_cancel_action = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_cancel_action;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_loginview_log_in_button = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_log_in_button;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_loginview_log_out_action = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_log_out_action;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_loginview_log_out_button = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_log_out_button;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_loginview_logged_in_as = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_logged_in_as;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_loginview_logged_in_using_facebook = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_loginview_logged_in_using_facebook;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_logo_content_description = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_logo_content_description;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_nearby = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_nearby;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_picker_done_button_text = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_picker_done_button_text;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_placepicker_subtitle_catetory_only_format = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_placepicker_subtitle_catetory_only_format;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_placepicker_subtitle_format = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_placepicker_subtitle_format;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_placepicker_subtitle_were_here_only_format = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_placepicker_subtitle_were_here_only_format;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_requesterror_password_changed = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_password_changed;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_requesterror_permissions = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_permissions;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_requesterror_reconnect = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_reconnect;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_requesterror_relogin = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_relogin;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_requesterror_web_login = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_requesterror_web_login;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_tooltip_default = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_tooltip_default;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_usersettingsfragment_log_in_button = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_usersettingsfragment_log_in_button;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_usersettingsfragment_logged_in = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_usersettingsfragment_logged_in;
            global::BRITEVEX.Android.Common.Resource.String.com_facebook_usersettingsfragment_not_logged_in = global::BRITEVEX.Android.Renvatra.Resource.String.com_facebook_usersettingsfragment_not_logged_in;
            global::BRITEVEX.Android.Common.Resource.String.common_android_wear_notification_needs_update_text = global::BRITEVEX.Android.Renvatra.Resource.String.common_android_wear_notification_needs_update_text;
            global::BRITEVEX.Android.Common.Resource.String.common_android_wear_update_text = global::BRITEVEX.Android.Renvatra.Resource.String.common_android_wear_update_text;
            global::BRITEVEX.Android.Common.Resource.String.common_android_wear_update_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_android_wear_update_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_enable_button = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_enable_button;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_enable_text = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_enable_text;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_enable_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_enable_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_error_notification_requested_by_msg = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_error_notification_requested_by_msg;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_install_button = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_install_button;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_install_text_phone = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_install_text_phone;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_install_text_tablet = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_install_text_tablet;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_install_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_install_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_invalid_account_text = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_invalid_account_text;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_invalid_account_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_invalid_account_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_needs_enabling_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_needs_enabling_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_network_error_text = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_network_error_text;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_network_error_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_network_error_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_notification_needs_installation_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_notification_needs_installation_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_notification_needs_update_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_notification_needs_update_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_notification_ticker = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_notification_ticker;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_unknown_issue = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_unknown_issue;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_unsupported_text = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_unsupported_text;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_unsupported_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_unsupported_title;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_update_button = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_update_button;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_update_text = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_update_text;
            global::BRITEVEX.Android.Common.Resource.String.common_google_play_services_update_title = global::BRITEVEX.Android.Renvatra.Resource.String.common_google_play_services_update_title;
            global::BRITEVEX.Android.Common.Resource.String.common_open_on_phone = global::BRITEVEX.Android.Renvatra.Resource.String.common_open_on_phone;
            global::BRITEVEX.Android.Common.Resource.String.common_signin_button_text = global::BRITEVEX.Android.Renvatra.Resource.String.common_signin_button_text;
            global::BRITEVEX.Android.Common.Resource.String.common_signin_button_text_long = global::BRITEVEX.Android.Renvatra.Resource.String.common_signin_button_text_long;
            global::BRITEVEX.Android.Common.Resource.String.create_calendar_message = global::BRITEVEX.Android.Renvatra.Resource.String.create_calendar_message;
            global::BRITEVEX.Android.Common.Resource.String.create_calendar_title = global::BRITEVEX.Android.Renvatra.Resource.String.create_calendar_title;
            global::BRITEVEX.Android.Common.Resource.String.decline = global::BRITEVEX.Android.Renvatra.Resource.String.decline;
            global::BRITEVEX.Android.Common.Resource.String.store_picture_message = global::BRITEVEX.Android.Renvatra.Resource.String.store_picture_message;
            global::BRITEVEX.Android.Common.Resource.String.store_picture_title = global::BRITEVEX.Android.Renvatra.Resource.String.store_picture_title;
            global::BRITEVEX.Android.Common.Resource.String.wallet_buy_button_place_holder = global::BRITEVEX.Android.Renvatra.Resource.String.wallet_buy_button_place_holder;
            // Style
            global::BRITEVEX.Android.Common.Resource.Style.Theme_IAPTheme = global::BRITEVEX.Android.Renvatra.Resource.Style.Theme_IAPTheme;
            global::BRITEVEX.Android.Common.Resource.Style.WalletFragmentDefaultButtonTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Style.WalletFragmentDefaultButtonTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Style.WalletFragmentDefaultDetailsHeaderTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Style.WalletFragmentDefaultDetailsHeaderTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Style.WalletFragmentDefaultDetailsTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Style.WalletFragmentDefaultDetailsTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Style.WalletFragmentDefaultStyle = global::BRITEVEX.Android.Renvatra.Resource.Style.WalletFragmentDefaultStyle;
            global::BRITEVEX.Android.Common.Resource.Style.com_facebook_loginview_default_style = global::BRITEVEX.Android.Renvatra.Resource.Style.com_facebook_loginview_default_style;
            global::BRITEVEX.Android.Common.Resource.Style.com_facebook_loginview_silver_style = global::BRITEVEX.Android.Renvatra.Resource.Style.com_facebook_loginview_silver_style;
            global::BRITEVEX.Android.Common.Resource.Style.tooltip_bubble_text = global::BRITEVEX.Android.Renvatra.Resource.Style.tooltip_bubble_text;
            // Styleable
            global::BRITEVEX.Android.Common.Resource.Styleable.AdsAttrs = global::BRITEVEX.Android.Renvatra.Resource.Styleable.AdsAttrs;
            global::BRITEVEX.Android.Common.Resource.Styleable.AdsAttrs_adSize = global::BRITEVEX.Android.Renvatra.Resource.Styleable.AdsAttrs_adSize;
            global::BRITEVEX.Android.Common.Resource.Styleable.AdsAttrs_adSizes = global::BRITEVEX.Android.Renvatra.Resource.Styleable.AdsAttrs_adSizes;
            global::BRITEVEX.Android.Common.Resource.Styleable.AdsAttrs_adUnitId = global::BRITEVEX.Android.Renvatra.Resource.Styleable.AdsAttrs_adUnitId;
            global::BRITEVEX.Android.Common.Resource.Styleable.LoadingImageView = global::BRITEVEX.Android.Renvatra.Resource.Styleable.LoadingImageView;
            global::BRITEVEX.Android.Common.Resource.Styleable.LoadingImageView_circleCrop = global::BRITEVEX.Android.Renvatra.Resource.Styleable.LoadingImageView_circleCrop;
            global::BRITEVEX.Android.Common.Resource.Styleable.LoadingImageView_imageAspectRatio = global::BRITEVEX.Android.Renvatra.Resource.Styleable.LoadingImageView_imageAspectRatio;
            global::BRITEVEX.Android.Common.Resource.Styleable.LoadingImageView_imageAspectRatioAdjust = global::BRITEVEX.Android.Renvatra.Resource.Styleable.LoadingImageView_imageAspectRatioAdjust;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_cameraBearing = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_cameraBearing;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_cameraTargetLat = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_cameraTargetLat;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_cameraTargetLng = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_cameraTargetLng;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_cameraTilt = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_cameraTilt;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_cameraZoom = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_cameraZoom;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_liteMode = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_liteMode;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_mapType = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_mapType;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_uiCompass = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_uiCompass;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_uiMapToolbar = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_uiMapToolbar;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_uiRotateGestures = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_uiRotateGestures;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_uiScrollGestures = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_uiScrollGestures;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_uiTiltGestures = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_uiTiltGestures;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_uiZoomControls = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_uiZoomControls;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_uiZoomGestures = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_uiZoomGestures;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_useViewLifecycle = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_useViewLifecycle;
            global::BRITEVEX.Android.Common.Resource.Styleable.MapAttrs_zOrderOnTop = global::BRITEVEX.Android.Renvatra.Resource.Styleable.MapAttrs_zOrderOnTop;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentOptions = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentOptions;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentOptions_appTheme = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentOptions_appTheme;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentOptions_environment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentOptions_environment;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentOptions_fragmentMode = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentOptions_fragmentMode;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentOptions_fragmentStyle = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentOptions_fragmentStyle;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_buyButtonAppearance = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_buyButtonAppearance;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_buyButtonHeight = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_buyButtonHeight;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_buyButtonText = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_buyButtonText;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_buyButtonWidth = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_buyButtonWidth;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsBackground = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsBackground;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsButtonBackground = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsButtonBackground;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsButtonTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsButtonTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsHeaderTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsHeaderTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsLogoImageType = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsLogoImageType;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsLogoTextColor = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsLogoTextColor;
            global::BRITEVEX.Android.Common.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsTextAppearance = global::BRITEVEX.Android.Renvatra.Resource.Styleable.WalletFragmentStyle_maskedWalletDetailsTextAppearance;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_friend_picker_fragment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_friend_picker_fragment;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_friend_picker_fragment_multi_select = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_friend_picker_fragment_multi_select;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_like_view = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_like_view_auxiliary_view_position = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_auxiliary_view_position;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_like_view_foreground_color = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_foreground_color;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_like_view_horizontal_alignment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_horizontal_alignment;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_like_view_object_id = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_object_id;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_like_view_style = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_like_view_style;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_login_view = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_login_view_confirm_logout = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view_confirm_logout;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_login_view_fetch_user_info = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view_fetch_user_info;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_login_view_login_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view_login_text;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_login_view_logout_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_login_view_logout_text;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_picker_fragment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_picker_fragment_done_button_background = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_done_button_background;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_picker_fragment_done_button_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_done_button_text;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_picker_fragment_extra_fields = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_extra_fields;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_picker_fragment_show_pictures = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_show_pictures;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_picker_fragment_show_title_bar = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_show_title_bar;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_picker_fragment_title_bar_background = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_title_bar_background;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_picker_fragment_title_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_picker_fragment_title_text;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_place_picker_fragment = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_place_picker_fragment_radius_in_meters = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment_radius_in_meters;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_place_picker_fragment_results_limit = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment_results_limit;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_place_picker_fragment_search_text = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment_search_text;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_place_picker_fragment_show_search_box = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_place_picker_fragment_show_search_box;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_profile_picture_view = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_profile_picture_view;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_profile_picture_view_is_cropped = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_profile_picture_view_is_cropped;
            global::BRITEVEX.Android.Common.Resource.Styleable.com_facebook_profile_picture_view_preset_size = global::BRITEVEX.Android.Renvatra.Resource.Styleable.com_facebook_profile_picture_view_preset_size;
        }

		public class Attribute
		{
			
			// aapt resource value: 0x7f010000
			public const int adSize = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int adSizes = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int adUnitId = 2130771970;
			
			// aapt resource value: 0x7f010016
			public const int appTheme = 2130771990;
			
			// aapt resource value: 0x7f01003a
			public const int auxiliary_view_position = 2130772026;
			
			// aapt resource value: 0x7f01001d
			public const int buyButtonAppearance = 2130771997;
			
			// aapt resource value: 0x7f01001a
			public const int buyButtonHeight = 2130771994;
			
			// aapt resource value: 0x7f01001c
			public const int buyButtonText = 2130771996;
			
			// aapt resource value: 0x7f01001b
			public const int buyButtonWidth = 2130771995;
			
			// aapt resource value: 0x7f010007
			public const int cameraBearing = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int cameraTargetLat = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int cameraTargetLng = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int cameraTilt = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int cameraZoom = 2130771979;
			
			// aapt resource value: 0x7f010005
			public const int circleCrop = 2130771973;
			
			// aapt resource value: 0x7f010031
			public const int confirm_logout = 2130772017;
			
			// aapt resource value: 0x7f01002b
			public const int done_button_background = 2130772011;
			
			// aapt resource value: 0x7f010029
			public const int done_button_text = 2130772009;
			
			// aapt resource value: 0x7f010017
			public const int environment = 2130771991;
			
			// aapt resource value: 0x7f010026
			public const int extra_fields = 2130772006;
			
			// aapt resource value: 0x7f010032
			public const int fetch_user_info = 2130772018;
			
			// aapt resource value: 0x7f010037
			public const int foreground_color = 2130772023;
			
			// aapt resource value: 0x7f010019
			public const int fragmentMode = 2130771993;
			
			// aapt resource value: 0x7f010018
			public const int fragmentStyle = 2130771992;
			
			// aapt resource value: 0x7f01003b
			public const int horizontal_alignment = 2130772027;
			
			// aapt resource value: 0x7f010004
			public const int imageAspectRatio = 2130771972;
			
			// aapt resource value: 0x7f010003
			public const int imageAspectRatioAdjust = 2130771971;
			
			// aapt resource value: 0x7f010036
			public const int is_cropped = 2130772022;
			
			// aapt resource value: 0x7f01000c
			public const int liteMode = 2130771980;
			
			// aapt resource value: 0x7f010033
			public const int login_text = 2130772019;
			
			// aapt resource value: 0x7f010034
			public const int logout_text = 2130772020;
			
			// aapt resource value: 0x7f010006
			public const int mapType = 2130771974;
			
			// aapt resource value: 0x7f010020
			public const int maskedWalletDetailsBackground = 2130772000;
			
			// aapt resource value: 0x7f010022
			public const int maskedWalletDetailsButtonBackground = 2130772002;
			
			// aapt resource value: 0x7f010021
			public const int maskedWalletDetailsButtonTextAppearance = 2130772001;
			
			// aapt resource value: 0x7f01001f
			public const int maskedWalletDetailsHeaderTextAppearance = 2130771999;
			
			// aapt resource value: 0x7f010024
			public const int maskedWalletDetailsLogoImageType = 2130772004;
			
			// aapt resource value: 0x7f010023
			public const int maskedWalletDetailsLogoTextColor = 2130772003;
			
			// aapt resource value: 0x7f01001e
			public const int maskedWalletDetailsTextAppearance = 2130771998;
			
			// aapt resource value: 0x7f01002c
			public const int multi_select = 2130772012;
			
			// aapt resource value: 0x7f010038
			public const int object_id = 2130772024;
			
			// aapt resource value: 0x7f010035
			public const int preset_size = 2130772021;
			
			// aapt resource value: 0x7f01002d
			public const int radius_in_meters = 2130772013;
			
			// aapt resource value: 0x7f01002e
			public const int results_limit = 2130772014;
			
			// aapt resource value: 0x7f01002f
			public const int search_text = 2130772015;
			
			// aapt resource value: 0x7f010025
			public const int show_pictures = 2130772005;
			
			// aapt resource value: 0x7f010030
			public const int show_search_box = 2130772016;
			
			// aapt resource value: 0x7f010027
			public const int show_title_bar = 2130772007;
			
			// aapt resource value: 0x7f010039
			public const int style = 2130772025;
			
			// aapt resource value: 0x7f01002a
			public const int title_bar_background = 2130772010;
			
			// aapt resource value: 0x7f010028
			public const int title_text = 2130772008;
			
			// aapt resource value: 0x7f01000d
			public const int uiCompass = 2130771981;
			
			// aapt resource value: 0x7f010015
			public const int uiMapToolbar = 2130771989;
			
			// aapt resource value: 0x7f01000e
			public const int uiRotateGestures = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int uiScrollGestures = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int uiTiltGestures = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int uiZoomControls = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int uiZoomGestures = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int useViewLifecycle = 2130771987;
			
			// aapt resource value: 0x7f010014
			public const int zOrderOnTop = 2130771988;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Color
		{
			
			// aapt resource value: 0x7f070024
			public const int galmeria_default_inbox_message_content_pressed_color = 2131165220;
			
			// aapt resource value: 0x7f07001e
			public const int galmeria_default_inbox_message_content_read_color = 2131165214;
			
			// aapt resource value: 0x7f070021
			public const int galmeria_default_inbox_message_content_unread_color = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int galmeria_default_inbox_message_pressed_backgound_color = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int galmeria_default_inbox_message_pressed_color = 2131165219;
			
			// aapt resource value: 0x7f07001c
			public const int galmeria_default_inbox_message_read_backgound_color = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int galmeria_default_inbox_message_read_color = 2131165213;
			
			// aapt resource value: 0x7f07001f
			public const int galmeria_default_inbox_message_unread_backgound_color = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int galmeria_default_inbox_message_unread_color = 2131165216;
			
			// aapt resource value: 0x7f07001b
			public const int black = 2131165211;
			
			// aapt resource value: 0x7f070026
			public const int buttons_background = 2131165222;
			
			// aapt resource value: 0x7f070034
			public const int com_facebook_blue = 2131165236;
			
			// aapt resource value: 0x7f07003b
			public const int com_facebook_likeboxcountview_border_color = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int com_facebook_likeboxcountview_text_color = 2131165244;
			
			// aapt resource value: 0x7f07003a
			public const int com_facebook_likebutton_text_color = 2131165242;
			
			// aapt resource value: 0x7f070039
			public const int com_facebook_likeview_text_color = 2131165241;
			
			// aapt resource value: 0x7f070038
			public const int com_facebook_loginview_text_color = 2131165240;
			
			// aapt resource value: 0x7f070032
			public const int com_facebook_picker_search_bar_background = 2131165234;
			
			// aapt resource value: 0x7f070033
			public const int com_facebook_picker_search_bar_text = 2131165235;
			
			// aapt resource value: 0x7f070036
			public const int com_facebook_usersettingsfragment_connected_shadow_color = 2131165238;
			
			// aapt resource value: 0x7f070035
			public const int com_facebook_usersettingsfragment_connected_text_color = 2131165237;
			
			// aapt resource value: 0x7f070037
			public const int com_facebook_usersettingsfragment_not_connected_text_color = 2131165239;
			
			// aapt resource value: 0x7f070009
			public const int common_action_bar_splitter = 2131165193;
			
			// aapt resource value: 0x7f070000
			public const int common_signin_btn_dark_text_default = 2131165184;
			
			// aapt resource value: 0x7f070002
			public const int common_signin_btn_dark_text_disabled = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int common_signin_btn_dark_text_focused = 2131165187;
			
			// aapt resource value: 0x7f070001
			public const int common_signin_btn_dark_text_pressed = 2131165185;
			
			// aapt resource value: 0x7f070008
			public const int common_signin_btn_default_background = 2131165192;
			
			// aapt resource value: 0x7f070004
			public const int common_signin_btn_light_text_default = 2131165188;
			
			// aapt resource value: 0x7f070006
			public const int common_signin_btn_light_text_disabled = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int common_signin_btn_light_text_focused = 2131165191;
			
			// aapt resource value: 0x7f070005
			public const int common_signin_btn_light_text_pressed = 2131165189;
			
			// aapt resource value: 0x7f07003d
			public const int common_signin_btn_text_dark = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public const int common_signin_btn_text_light = 2131165246;
			
			// aapt resource value: 0x7f070027
			public const int date_color = 2131165223;
			
			// aapt resource value: 0x7f070028
			public const int delete_button_color = 2131165224;
			
			// aapt resource value: 0x7f070019
			public const int footer_background_color = 2131165209;
			
			// aapt resource value: 0x7f07002b
			public const int grey05 = 2131165227;
			
			// aapt resource value: 0x7f070018
			public const int header_background_color = 2131165208;
			
			// aapt resource value: 0x7f070017
			public const int inbox_background_color = 2131165207;
			
			// aapt resource value: 0x7f070025
			public const int no_messages_yet = 2131165221;
			
			// aapt resource value: 0x7f070031
			public const int oops_message_color = 2131165233;
			
			// aapt resource value: 0x7f07002d
			public const int orange4 = 2131165229;
			
			// aapt resource value: 0x7f07002c
			public const int orange5 = 2131165228;
			
			// aapt resource value: 0x7f070030
			public const int pressed = 2131165232;
			
			// aapt resource value: 0x7f07002e
			public const int red1 = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int red2 = 2131165231;
			
			// aapt resource value: 0x7f07000f
			public const int wallet_bright_foreground_disabled_holo_light = 2131165199;
			
			// aapt resource value: 0x7f07000a
			public const int wallet_bright_foreground_holo_dark = 2131165194;
			
			// aapt resource value: 0x7f070010
			public const int wallet_bright_foreground_holo_light = 2131165200;
			
			// aapt resource value: 0x7f07000c
			public const int wallet_dim_foreground_disabled_holo_dark = 2131165196;
			
			// aapt resource value: 0x7f07000b
			public const int wallet_dim_foreground_holo_dark = 2131165195;
			
			// aapt resource value: 0x7f07000e
			public const int wallet_dim_foreground_inverse_disabled_holo_dark = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int wallet_dim_foreground_inverse_holo_dark = 2131165197;
			
			// aapt resource value: 0x7f070014
			public const int wallet_highlighted_text_holo_dark = 2131165204;
			
			// aapt resource value: 0x7f070013
			public const int wallet_highlighted_text_holo_light = 2131165203;
			
			// aapt resource value: 0x7f070012
			public const int wallet_hint_foreground_holo_dark = 2131165202;
			
			// aapt resource value: 0x7f070011
			public const int wallet_hint_foreground_holo_light = 2131165201;
			
			// aapt resource value: 0x7f070015
			public const int wallet_holo_blue_light = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int wallet_link_text_light = 2131165206;
			
			// aapt resource value: 0x7f07003f
			public const int wallet_primary_text_holo_light = 2131165247;
			
			// aapt resource value: 0x7f070040
			public const int wallet_secondary_text_holo_dark = 2131165248;
			
			// aapt resource value: 0x7f07001a
			public const int white = 2131165210;
			
			// aapt resource value: 0x7f070029
			public const int yellow1 = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int yellow2 = 2131165226;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public class Dimension
		{
			
			// aapt resource value: 0x7f090000
			public const int activity_horizontal_margin = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int activity_vertical_margin = 2131296257;
			
			// aapt resource value: 0x7f090017
			public const int com_facebook_likeboxcountview_border_radius = 2131296279;
			
			// aapt resource value: 0x7f090018
			public const int com_facebook_likeboxcountview_border_width = 2131296280;
			
			// aapt resource value: 0x7f090016
			public const int com_facebook_likeboxcountview_caret_height = 2131296278;
			
			// aapt resource value: 0x7f090015
			public const int com_facebook_likeboxcountview_caret_width = 2131296277;
			
			// aapt resource value: 0x7f09001a
			public const int com_facebook_likeboxcountview_text_padding = 2131296282;
			
			// aapt resource value: 0x7f090019
			public const int com_facebook_likeboxcountview_text_size = 2131296281;
			
			// aapt resource value: 0x7f090013
			public const int com_facebook_likebutton_compound_drawable_padding = 2131296275;
			
			// aapt resource value: 0x7f090012
			public const int com_facebook_likebutton_padding_bottom = 2131296274;
			
			// aapt resource value: 0x7f09000f
			public const int com_facebook_likebutton_padding_left = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int com_facebook_likebutton_padding_right = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int com_facebook_likebutton_padding_top = 2131296273;
			
			// aapt resource value: 0x7f090014
			public const int com_facebook_likebutton_text_size = 2131296276;
			
			// aapt resource value: 0x7f09000d
			public const int com_facebook_likeview_edge_padding = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int com_facebook_likeview_internal_padding = 2131296270;
			
			// aapt resource value: 0x7f09000c
			public const int com_facebook_likeview_text_size = 2131296268;
			
			// aapt resource value: 0x7f09000a
			public const int com_facebook_loginview_compound_drawable_padding = 2131296266;
			
			// aapt resource value: 0x7f090009
			public const int com_facebook_loginview_padding_bottom = 2131296265;
			
			// aapt resource value: 0x7f090006
			public const int com_facebook_loginview_padding_left = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int com_facebook_loginview_padding_right = 2131296263;
			
			// aapt resource value: 0x7f090008
			public const int com_facebook_loginview_padding_top = 2131296264;
			
			// aapt resource value: 0x7f09000b
			public const int com_facebook_loginview_text_size = 2131296267;
			
			// aapt resource value: 0x7f090003
			public const int com_facebook_picker_divider_width = 2131296259;
			
			// aapt resource value: 0x7f090002
			public const int com_facebook_picker_place_image_size = 2131296258;
			
			// aapt resource value: 0x7f09001d
			public const int com_facebook_profilepictureview_preset_size_large = 2131296285;
			
			// aapt resource value: 0x7f09001c
			public const int com_facebook_profilepictureview_preset_size_normal = 2131296284;
			
			// aapt resource value: 0x7f09001b
			public const int com_facebook_profilepictureview_preset_size_small = 2131296283;
			
			// aapt resource value: 0x7f09001e
			public const int com_facebook_tooltip_horizontal_padding = 2131296286;
			
			// aapt resource value: 0x7f090005
			public const int com_facebook_usersettingsfragment_profile_picture_height = 2131296261;
			
			// aapt resource value: 0x7f090004
			public const int com_facebook_usersettingsfragment_profile_picture_width = 2131296260;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int galmeria_default_icon = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int galmeriasound = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int btn_bottom_center = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int btn_bottom_left = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int btn_bottom_right = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int btn_mid_center = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int btn_mid_left = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int btn_mid_right = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int btn_upper_center = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int btn_upper_left = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int btn_upper_right = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int buttons_seperator_down = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int buttons_seperator_middle = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int buttons_seperator_up = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int com_facebook_button_blue = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int com_facebook_button_blue_focused = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int com_facebook_button_blue_normal = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int com_facebook_button_blue_pressed = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int com_facebook_button_check = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int com_facebook_button_check_off = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int com_facebook_button_check_on = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int com_facebook_button_grey_focused = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int com_facebook_button_grey_normal = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int com_facebook_button_grey_pressed = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int com_facebook_button_like = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int com_facebook_button_like_background = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int com_facebook_button_like_background_selected = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int com_facebook_button_like_icon = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int com_facebook_button_like_icon_selected = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int com_facebook_button_like_pressed = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int com_facebook_button_like_selected = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int com_facebook_close = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int com_facebook_inverse_icon = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int com_facebook_list_divider = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int com_facebook_list_section_header_background = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int com_facebook_loginbutton_silver = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int com_facebook_logo = 2130837540;
			
			// aapt resource value: 0x7f020073
			public const int com_facebook_picker_default_separator_color = 2130837619;
			
			// aapt resource value: 0x7f020025
			public const int com_facebook_picker_item_background = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int com_facebook_picker_list_focused = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int com_facebook_picker_list_longpressed = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int com_facebook_picker_list_pressed = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int com_facebook_picker_list_selector = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int com_facebook_picker_list_selector_background_transition = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int com_facebook_picker_list_selector_disabled = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int com_facebook_picker_magnifier = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int com_facebook_picker_top_button = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int com_facebook_place_default_icon = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int com_facebook_profile_default_icon = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int com_facebook_profile_picture_blank_portrait = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int com_facebook_profile_picture_blank_square = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int com_facebook_tooltip_black_background = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int com_facebook_tooltip_black_bottomnub = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int com_facebook_tooltip_black_topnub = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int com_facebook_tooltip_black_xout = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int com_facebook_tooltip_blue_background = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int com_facebook_tooltip_blue_bottomnub = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int com_facebook_tooltip_blue_topnub = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int com_facebook_tooltip_blue_xout = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int com_facebook_top_background = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int com_facebook_top_button = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int com_facebook_usersettingsfragment_background_gradient = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int common_full_open_on_phone = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int common_ic_googleplayservices = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int common_signin_btn_icon_dark = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int common_signin_btn_icon_disabled_dark = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int common_signin_btn_icon_disabled_focus_dark = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int common_signin_btn_icon_disabled_focus_light = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int common_signin_btn_icon_disabled_light = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int common_signin_btn_icon_focus_dark = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int common_signin_btn_icon_focus_light = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int common_signin_btn_icon_light = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int common_signin_btn_icon_normal_dark = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int common_signin_btn_icon_normal_light = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int common_signin_btn_icon_pressed_dark = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int common_signin_btn_icon_pressed_light = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int common_signin_btn_text_dark = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int common_signin_btn_text_disabled_dark = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int common_signin_btn_text_disabled_focus_dark = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int common_signin_btn_text_disabled_focus_light = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int common_signin_btn_text_disabled_light = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int common_signin_btn_text_focus_dark = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int common_signin_btn_text_focus_light = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int common_signin_btn_text_light = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int common_signin_btn_text_normal_dark = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int common_signin_btn_text_normal_light = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int common_signin_btn_text_pressed_dark = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int common_signin_btn_text_pressed_light = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int footer = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int header = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int header_close_seprator_down = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int header_close_seprator_middle = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int header_close_seprator_up = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int ic_plusone_medium_off_client = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int ic_plusone_small_off_client = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int ic_plusone_standard_off_client = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int ic_plusone_tall_off_client = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int ic_pulltorefresh_arrow = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int icn_close = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int icn_feedback = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int icn_inbox = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int icn_moreapps = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int icon = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int inbox_icon = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int logo = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int more_apps = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int no_connection = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int notification_background = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int notification_icon = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int oops = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int powered_by_google_dark = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int powered_by_google_light = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int ptr_pulltorefresh_arrow = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int red_badge = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int shapecount = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int thank_you = 2130837618;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f0b0022
			public const int CNNButton = 2131427362;
			
			// aapt resource value: 0x7f0b0023
			public const int YahooButton = 2131427363;
			
			// aapt resource value: 0x7f0b0000
			public const int adjust_height = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int adjust_width = 2131427329;
			
			// aapt resource value: 0x7f0b0095
			public const int api = 2131427477;
			
			// aapt resource value: 0x7f0b008e
			public const int app_icon = 2131427470;
			
			// aapt resource value: 0x7f0b006f
			public const int galmeria_default_aliasButton = 2131427439;
			
			// aapt resource value: 0x7f0b0070
			public const int galmeria_default_attributesBtn = 2131427440;
			
			// aapt resource value: 0x7f0b004f
			public const int galmeria_default_delete_button = 2131427407;
			
			// aapt resource value: 0x7f0b0044
			public const int galmeria_default_empty_inbox = 2131427396;
			
			// aapt resource value: 0x7f0b0038
			public const int galmeria_default_feedback_error_message = 2131427384;
			
			// aapt resource value: 0x7f0b0037
			public const int galmeria_default_feedback_progress_bar = 2131427383;
			
			// aapt resource value: 0x7f0b0033
			public const int galmeria_default_feedback_title = 2131427379;
			
			// aapt resource value: 0x7f0b0035
			public const int galmeria_default_feedback_webview = 2131427381;
			
			// aapt resource value: 0x7f0b0043
			public const int galmeria_default_inbox_list = 2131427395;
			
			// aapt resource value: 0x7f0b0041
			public const int galmeria_default_inbox_list_frame = 2131427393;
			
			// aapt resource value: 0x7f0b0052
			public const int galmeria_default_inbox_message_close_icon = 2131427410;
			
			// aapt resource value: 0x7f0b004d
			public const int galmeria_default_inbox_message_date = 2131427405;
			
			// aapt resource value: 0x7f0b004e
			public const int galmeria_default_inbox_message_description = 2131427406;
			
			// aapt resource value: 0x7f0b0054
			public const int galmeria_default_inbox_message_error_message = 2131427412;
			
			// aapt resource value: 0x7f0b0056
			public const int galmeria_default_inbox_message_footer = 2131427414;
			
			// aapt resource value: 0x7f0b004b
			public const int galmeria_default_inbox_message_layout = 2131427403;
			
			// aapt resource value: 0x7f0b0053
			public const int galmeria_default_inbox_message_progress_bar = 2131427411;
			
			// aapt resource value: 0x7f0b004c
			public const int galmeria_default_inbox_message_title = 2131427404;
			
			// aapt resource value: 0x7f0b0050
			public const int galmeria_default_inbox_message_webview = 2131427408;
			
			// aapt resource value: 0x7f0b0040
			public const int galmeria_default_inbox_title = 2131427392;
			
			// aapt resource value: 0x7f0b0058
			public const int galmeria_default_landing_page_close_icon = 2131427416;
			
			// aapt resource value: 0x7f0b0057
			public const int galmeria_default_landing_page_webview = 2131427415;
			
			// aapt resource value: 0x7f0b005f
			public const int galmeria_default_moreapps_error_message = 2131427423;
			
			// aapt resource value: 0x7f0b005e
			public const int galmeria_default_moreapps_progress_bar = 2131427422;
			
			// aapt resource value: 0x7f0b005b
			public const int galmeria_default_moreapps_title = 2131427419;
			
			// aapt resource value: 0x7f0b005c
			public const int galmeria_default_moreapps_webview = 2131427420;
			
			// aapt resource value: 0x7f0b0060
			public const int galmeria_default_ptr_id_header = 2131427424;
			
			// aapt resource value: 0x7f0b0061
			public const int galmeria_default_ptr_id_image = 2131427425;
			
			// aapt resource value: 0x7f0b0065
			public const int galmeria_default_ptr_id_last_updated = 2131427429;
			
			// aapt resource value: 0x7f0b0062
			public const int galmeria_default_ptr_id_spinner = 2131427426;
			
			// aapt resource value: 0x7f0b0064
			public const int galmeria_default_ptr_id_text = 2131427428;
			
			// aapt resource value: 0x7f0b0066
			public const int galmeria_default_pull_to_refresh_header = 2131427430;
			
			// aapt resource value: 0x7f0b0068
			public const int galmeria_default_pull_to_refresh_image = 2131427432;
			
			// aapt resource value: 0x7f0b0067
			public const int galmeria_default_pull_to_refresh_progress = 2131427431;
			
			// aapt resource value: 0x7f0b0069
			public const int galmeria_default_pull_to_refresh_text = 2131427433;
			
			// aapt resource value: 0x7f0b006a
			public const int galmeria_default_pull_to_refresh_updated_at = 2131427434;
			
			// aapt resource value: 0x7f0b002a
			public const int galmeria_default_push_hour = 2131427370;
			
			// aapt resource value: 0x7f0b0030
			public const int galmeria_default_push_hour_white = 2131427376;
			
			// aapt resource value: 0x7f0b0027
			public const int galmeria_default_push_icon = 2131427367;
			
			// aapt resource value: 0x7f0b002d
			public const int galmeria_default_push_icon_white = 2131427373;
			
			// aapt resource value: 0x7f0b0026
			public const int galmeria_default_push_image = 2131427366;
			
			// aapt resource value: 0x7f0b002c
			public const int galmeria_default_push_image_white = 2131427372;
			
			// aapt resource value: 0x7f0b0025
			public const int galmeria_default_push_layout = 2131427365;
			
			// aapt resource value: 0x7f0b002b
			public const int galmeria_default_push_layout_white = 2131427371;
			
			// aapt resource value: 0x7f0b0029
			public const int galmeria_default_push_message = 2131427369;
			
			// aapt resource value: 0x7f0b002f
			public const int galmeria_default_push_message_white = 2131427375;
			
			// aapt resource value: 0x7f0b0028
			public const int galmeria_default_push_subject = 2131427368;
			
			// aapt resource value: 0x7f0b002e
			public const int galmeria_default_push_subject_white = 2131427374;
			
			// aapt resource value: 0x7f0b0072
			public const int galmeria_default_tag_progressBar = 2131427442;
			
			// aapt resource value: 0x7f0b006e
			public const int galmeria_default_tagsBtn = 2131427438;
			
			// aapt resource value: 0x7f0b006d
			public const int galmeria_default_tags_layout = 2131427437;
			
			// aapt resource value: 0x7f0b0071
			public const int galmeria_default_tags_listview = 2131427441;
			
			// aapt resource value: 0x7f0b003c
			public const int galmeria_logo = 2131427388;
			
			// aapt resource value: 0x7f0b008d
			public const int background = 2131427469;
			
			// aapt resource value: 0x7f0b0010
			public const int book_now = 2131427344;
			
			// aapt resource value: 0x7f0b001c
			public const int bottom = 2131427356;
			
			// aapt resource value: 0x7f0b0019
			public const int box_count = 2131427353;
			
			// aapt resource value: 0x7f0b001a
			public const int button = 2131427354;
			
			// aapt resource value: 0x7f0b000c
			public const int buyButton = 2131427340;
			
			// aapt resource value: 0x7f0b0011
			public const int buy_now = 2131427345;
			
			// aapt resource value: 0x7f0b0012
			public const int buy_with_google = 2131427346;
			
			// aapt resource value: 0x7f0b001f
			public const int center = 2131427359;
			
			// aapt resource value: 0x7f0b0014
			public const int classic = 2131427348;
			
			// aapt resource value: 0x7f0b0034
			public const int close_icon = 2131427380;
			
			// aapt resource value: 0x7f0b0085
			public const int com_facebook_body_frame = 2131427461;
			
			// aapt resource value: 0x7f0b0087
			public const int com_facebook_button_xout = 2131427463;
			
			// aapt resource value: 0x7f0b0075
			public const int com_facebook_login_activity_progress_bar = 2131427445;
			
			// aapt resource value: 0x7f0b0074
			public const int com_facebook_picker_activity_circle = 2131427444;
			
			// aapt resource value: 0x7f0b0077
			public const int com_facebook_picker_checkbox = 2131427447;
			
			// aapt resource value: 0x7f0b007b
			public const int com_facebook_picker_checkbox_stub = 2131427451;
			
			// aapt resource value: 0x7f0b007f
			public const int com_facebook_picker_divider = 2131427455;
			
			// aapt resource value: 0x7f0b007e
			public const int com_facebook_picker_done_button = 2131427454;
			
			// aapt resource value: 0x7f0b0078
			public const int com_facebook_picker_image = 2131427448;
			
			// aapt resource value: 0x7f0b007c
			public const int com_facebook_picker_list_section_header = 2131427452;
			
			// aapt resource value: 0x7f0b0073
			public const int com_facebook_picker_list_view = 2131427443;
			
			// aapt resource value: 0x7f0b0079
			public const int com_facebook_picker_profile_pic_stub = 2131427449;
			
			// aapt resource value: 0x7f0b0076
			public const int com_facebook_picker_row_activity_circle = 2131427446;
			
			// aapt resource value: 0x7f0b0084
			public const int com_facebook_picker_search_text = 2131427460;
			
			// aapt resource value: 0x7f0b007a
			public const int com_facebook_picker_title = 2131427450;
			
			// aapt resource value: 0x7f0b0081
			public const int com_facebook_picker_title_bar = 2131427457;
			
			// aapt resource value: 0x7f0b0080
			public const int com_facebook_picker_title_bar_stub = 2131427456;
			
			// aapt resource value: 0x7f0b007d
			public const int com_facebook_picker_top_bar = 2131427453;
			
			// aapt resource value: 0x7f0b0083
			public const int com_facebook_search_bar_view = 2131427459;
			
			// aapt resource value: 0x7f0b0089
			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131427465;
			
			// aapt resource value: 0x7f0b0088
			public const int com_facebook_tooltip_bubble_view_text_body = 2131427464;
			
			// aapt resource value: 0x7f0b0086
			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131427462;
			
			// aapt resource value: 0x7f0b008c
			public const int com_facebook_usersettingsfragment_login_button = 2131427468;
			
			// aapt resource value: 0x7f0b008a
			public const int com_facebook_usersettingsfragment_logo_image = 2131427466;
			
			// aapt resource value: 0x7f0b008b
			public const int com_facebook_usersettingsfragment_profile_name = 2131427467;
			
			// aapt resource value: 0x7f0b008f
			public const int content = 2131427471;
			
			// aapt resource value: 0x7f0b0013
			public const int donate_with_google = 2131427347;
			
			// aapt resource value: 0x7f0b0045
			public const int empty_inbox_image = 2131427397;
			
			// aapt resource value: 0x7f0b0055
			public const int error_close_icon = 2131427413;
			
			// aapt resource value: 0x7f0b0047
			public const int feedback_button = 2131427399;
			
			// aapt resource value: 0x7f0b0036
			public const int feedback_footer = 2131427382;
			
			// aapt resource value: 0x7f0b0031
			public const int feedback_header = 2131427377;
			
			// aapt resource value: 0x7f0b0032
			public const int feedback_icon = 2131427378;
			
			// aapt resource value: 0x7f0b0015
			public const int grayscale = 2131427349;
			
			// aapt resource value: 0x7f0b0007
			public const int holo_dark = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int holo_light = 2131427336;
			
			// aapt resource value: 0x7f0b0003
			public const int hybrid = 2131427331;
			
			// aapt resource value: 0x7f0b0024
			public const int imageLogo = 2131427364;
			
			// aapt resource value: 0x7f0b0046
			public const int inbox_buttons = 2131427398;
			
			// aapt resource value: 0x7f0b004a
			public const int inbox_footer = 2131427402;
			
			// aapt resource value: 0x7f0b0042
			public const int inbox_footer_wrapper = 2131427394;
			
			// aapt resource value: 0x7f0b003e
			public const int inbox_header = 2131427390;
			
			// aapt resource value: 0x7f0b003f
			public const int inbox_icon = 2131427391;
			
			// aapt resource value: 0x7f0b0051
			public const int inbox_message_footer = 2131427409;
			
			// aapt resource value: 0x7f0b001d
			public const int inline = 2131427357;
			
			// aapt resource value: 0x7f0b006c
			public const int item_checkbox = 2131427436;
			
			// aapt resource value: 0x7f0b0017
			public const int large = 2131427351;
			
			// aapt resource value: 0x7f0b0020
			public const int left = 2131427360;
			
			// aapt resource value: 0x7f0b000e
			public const int match_parent = 2131427342;
			
			// aapt resource value: 0x7f0b0091
			public const int message = 2131427473;
			
			// aapt resource value: 0x7f0b0016
			public const int monochrome = 2131427350;
			
			// aapt resource value: 0x7f0b005a
			public const int more_apps_icon = 2131427418;
			
			// aapt resource value: 0x7f0b0049
			public const int moreapps_button = 2131427401;
			
			// aapt resource value: 0x7f0b005d
			public const int moreapps_footer = 2131427421;
			
			// aapt resource value: 0x7f0b0059
			public const int moreapps_header = 2131427417;
			
			// aapt resource value: 0x7f0b0002
			public const int none = 2131427330;
			
			// aapt resource value: 0x7f0b0004
			public const int normal = 2131427332;
			
			// aapt resource value: 0x7f0b003b
			public const int oops_icon = 2131427387;
			
			// aapt resource value: 0x7f0b0039
			public const int oops_logo = 2131427385;
			
			// aapt resource value: 0x7f0b0092
			public const int open_inbox = 2131427474;
			
			// aapt resource value: 0x7f0b0082
			public const int picker_subtitle = 2131427458;
			
			// aapt resource value: 0x7f0b003d
			public const int powered_by = 2131427389;
			
			// aapt resource value: 0x7f0b0009
			public const int production = 2131427337;
			
			// aapt resource value: 0x7f0b0063
			public const int ptr_id_textwrapper = 2131427427;
			
			// aapt resource value: 0x7f0b0093
			public const int red_badge = 2131427475;
			
			// aapt resource value: 0x7f0b0094
			public const int red_badge_textview = 2131427476;
			
			// aapt resource value: 0x7f0b0021
			public const int right = 2131427361;
			
			// aapt resource value: 0x7f0b000a
			public const int sandbox = 2131427338;
			
			// aapt resource value: 0x7f0b0005
			public const int satellite = 2131427333;
			
			// aapt resource value: 0x7f0b000d
			public const int selectionDetails = 2131427341;
			
			// aapt resource value: 0x7f0b0048
			public const int separator = 2131427400;
			
			// aapt resource value: 0x7f0b0018
			public const int small = 2131427352;
			
			// aapt resource value: 0x7f0b001b
			public const int standard = 2131427355;
			
			// aapt resource value: 0x7f0b000b
			public const int strict_sandbox = 2131427339;
			
			// aapt resource value: 0x7f0b006b
			public const int tag_item_id = 2131427435;
			
			// aapt resource value: 0x7f0b0006
			public const int terrain = 2131427334;
			
			// aapt resource value: 0x7f0b003a
			public const int textView1 = 2131427386;
			
			// aapt resource value: 0x7f0b0090
			public const int title = 2131427472;
			
			// aapt resource value: 0x7f0b001e
			public const int top = 2131427358;
			
			// aapt resource value: 0x7f0b000f
			public const int wrap_content = 2131427343;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			// aapt resource value: 0x7f080000
			public const int google_play_services_version = 2131230720;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int anesample = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int galmeria_default_custom_push = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int galmeria_default_custom_push_white = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int galmeria_default_custom_view = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int galmeria_default_feedback_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int galmeria_default_inbox_layout = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int galmeria_default_inbox_list_item_view = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int galmeria_default_inbox_message = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int galmeria_default_landing_page = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int galmeria_default_moreapps_layout = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int galmeria_default_ptr_header = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int galmeria_default_pull_to_refresh_header = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int galmeria_default_tag_item = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int galmeria_default_tags_layout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int com_facebook_friendpickerfragment = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int com_facebook_login_activity_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int com_facebook_picker_activity_circle_row = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int com_facebook_picker_checkbox = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int com_facebook_picker_image = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int com_facebook_picker_list_row = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int com_facebook_picker_list_section_header = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int com_facebook_picker_search_box = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int com_facebook_picker_title_bar = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int com_facebook_picker_title_bar_stub = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int com_facebook_placepickerfragment = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int com_facebook_placepickerfragment_list_row = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int com_facebook_search_bar_layout = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int com_facebook_tooltip_bubble = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int com_facebook_usersettingsfragment = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int custom_notification = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int delete_button = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int main = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int popup = 2130903072;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			// aapt resource value: 0x7f0a0000
			public const int debug = 2131361792;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class Raw
		{
			
			// aapt resource value: 0x7f040000
			public const int ahem_x = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int alpha = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int galmeriasound = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int galmeriasound_ = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int gtm_analytics = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int logo = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int mail = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int wav_file = 2130968583;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f06006d
			public const int ApplicationName = 2131099757;
			
			// aapt resource value: 0x7f06006c
			public const int Hello = 2131099756;
			
			// aapt resource value: 0x7f060002
			public const int accept = 2131099650;
			
			// aapt resource value: 0x7f060023
			public const int action_settings = 2131099683;
			
			// aapt resource value: 0x7f06002d
			public const int alias_string = 2131099693;
			
			// aapt resource value: 0x7f06006e
			public const int app_name = 2131099758;
			
			// aapt resource value: 0x7f060028
			public const int galmeriaSenderId = 2131099688;
			
			// aapt resource value: 0x7f060040
			public const int galmeria_logo = 2131099712;
			
			// aapt resource value: 0x7f06002f
			public const int attributes_string = 2131099695;
			
			// aapt resource value: 0x7f06002c
			public const int checkbox_string = 2131099692;
			
			// aapt resource value: 0x7f06003e
			public const int close_icon = 2131099710;
			
			// aapt resource value: 0x7f060027
			public const int cnn = 2131099687;
			
			// aapt resource value: 0x7f060060
			public const int com_facebook_choose_friends = 2131099744;
			
			// aapt resource value: 0x7f06004f
			public const int com_facebook_dialogloginactivity_ok_button = 2131099727;
			
			// aapt resource value: 0x7f06006b
			public const int com_facebook_image_download_unknown_error = 2131099755;
			
			// aapt resource value: 0x7f060064
			public const int com_facebook_internet_permission_error_message = 2131099748;
			
			// aapt resource value: 0x7f060063
			public const int com_facebook_internet_permission_error_title = 2131099747;
			
			// aapt resource value: 0x7f060051
			public const int com_facebook_like_button_liked = 2131099729;
			
			// aapt resource value: 0x7f060050
			public const int com_facebook_like_button_not_liked = 2131099728;
			
			// aapt resource value: 0x7f060062
			public const int com_facebook_loading = 2131099746;
			
			// aapt resource value: 0x7f060057
			public const int com_facebook_loginview_cancel_action = 2131099735;
			
			// aapt resource value: 0x7f060053
			public const int com_facebook_loginview_log_in_button = 2131099731;
			
			// aapt resource value: 0x7f060056
			public const int com_facebook_loginview_log_out_action = 2131099734;
			
			// aapt resource value: 0x7f060052
			public const int com_facebook_loginview_log_out_button = 2131099730;
			
			// aapt resource value: 0x7f060054
			public const int com_facebook_loginview_logged_in_as = 2131099732;
			
			// aapt resource value: 0x7f060055
			public const int com_facebook_loginview_logged_in_using_facebook = 2131099733;
			
			// aapt resource value: 0x7f060058
			public const int com_facebook_logo_content_description = 2131099736;
			
			// aapt resource value: 0x7f060061
			public const int com_facebook_nearby = 2131099745;
			
			// aapt resource value: 0x7f06005f
			public const int com_facebook_picker_done_button_text = 2131099743;
			
			// aapt resource value: 0x7f06005d
			public const int com_facebook_placepicker_subtitle_catetory_only_format = 2131099741;
			
			// aapt resource value: 0x7f06005c
			public const int com_facebook_placepicker_subtitle_format = 2131099740;
			
			// aapt resource value: 0x7f06005e
			public const int com_facebook_placepicker_subtitle_were_here_only_format = 2131099742;
			
			// aapt resource value: 0x7f060067
			public const int com_facebook_requesterror_password_changed = 2131099751;
			
			// aapt resource value: 0x7f060069
			public const int com_facebook_requesterror_permissions = 2131099753;
			
			// aapt resource value: 0x7f060068
			public const int com_facebook_requesterror_reconnect = 2131099752;
			
			// aapt resource value: 0x7f060066
			public const int com_facebook_requesterror_relogin = 2131099750;
			
			// aapt resource value: 0x7f060065
			public const int com_facebook_requesterror_web_login = 2131099749;
			
			// aapt resource value: 0x7f06006a
			public const int com_facebook_tooltip_default = 2131099754;
			
			// aapt resource value: 0x7f060059
			public const int com_facebook_usersettingsfragment_log_in_button = 2131099737;
			
			// aapt resource value: 0x7f06005a
			public const int com_facebook_usersettingsfragment_logged_in = 2131099738;
			
			// aapt resource value: 0x7f06005b
			public const int com_facebook_usersettingsfragment_not_logged_in = 2131099739;
			
			// aapt resource value: 0x7f060009
			public const int common_android_wear_notification_needs_update_text = 2131099657;
			
			// aapt resource value: 0x7f060016
			public const int common_android_wear_update_text = 2131099670;
			
			// aapt resource value: 0x7f060014
			public const int common_android_wear_update_title = 2131099668;
			
			// aapt resource value: 0x7f060012
			public const int common_google_play_services_enable_button = 2131099666;
			
			// aapt resource value: 0x7f060011
			public const int common_google_play_services_enable_text = 2131099665;
			
			// aapt resource value: 0x7f060010
			public const int common_google_play_services_enable_title = 2131099664;
			
			// aapt resource value: 0x7f06000b
			public const int common_google_play_services_error_notification_requested_by_msg = 2131099659;
			
			// aapt resource value: 0x7f06000f
			public const int common_google_play_services_install_button = 2131099663;
			
			// aapt resource value: 0x7f06000d
			public const int common_google_play_services_install_text_phone = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int common_google_play_services_install_text_tablet = 2131099662;
			
			// aapt resource value: 0x7f06000c
			public const int common_google_play_services_install_title = 2131099660;
			
			// aapt resource value: 0x7f06001a
			public const int common_google_play_services_invalid_account_text = 2131099674;
			
			// aapt resource value: 0x7f060019
			public const int common_google_play_services_invalid_account_title = 2131099673;
			
			// aapt resource value: 0x7f06000a
			public const int common_google_play_services_needs_enabling_title = 2131099658;
			
			// aapt resource value: 0x7f060018
			public const int common_google_play_services_network_error_text = 2131099672;
			
			// aapt resource value: 0x7f060017
			public const int common_google_play_services_network_error_title = 2131099671;
			
			// aapt resource value: 0x7f060007
			public const int common_google_play_services_notification_needs_installation_title = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int common_google_play_services_notification_needs_update_title = 2131099656;
			
			// aapt resource value: 0x7f060006
			public const int common_google_play_services_notification_ticker = 2131099654;
			
			// aapt resource value: 0x7f06001b
			public const int common_google_play_services_unknown_issue = 2131099675;
			
			// aapt resource value: 0x7f06001d
			public const int common_google_play_services_unsupported_text = 2131099677;
			
			// aapt resource value: 0x7f06001c
			public const int common_google_play_services_unsupported_title = 2131099676;
			
			// aapt resource value: 0x7f06001e
			public const int common_google_play_services_update_button = 2131099678;
			
			// aapt resource value: 0x7f060015
			public const int common_google_play_services_update_text = 2131099669;
			
			// aapt resource value: 0x7f060013
			public const int common_google_play_services_update_title = 2131099667;
			
			// aapt resource value: 0x7f060021
			public const int common_open_on_phone = 2131099681;
			
			// aapt resource value: 0x7f06001f
			public const int common_signin_button_text = 2131099679;
			
			// aapt resource value: 0x7f060020
			public const int common_signin_button_text_long = 2131099680;
			
			// aapt resource value: 0x7f060005
			public const int create_calendar_message = 2131099653;
			
			// aapt resource value: 0x7f060004
			public const int create_calendar_title = 2131099652;
			
			// aapt resource value: 0x7f060034
			public const int date = 2131099700;
			
			// aapt resource value: 0x7f060003
			public const int decline = 2131099651;
			
			// aapt resource value: 0x7f06003b
			public const int delete = 2131099707;
			
			// aapt resource value: 0x7f06003d
			public const int feedback_icon = 2131099709;
			
			// aapt resource value: 0x7f060049
			public const int feedback_title = 2131099721;
			
			// aapt resource value: 0x7f060029
			public const int hello = 2131099689;
			
			// aapt resource value: 0x7f060024
			public const int hello_world = 2131099684;
			
			// aapt resource value: 0x7f060031
			public const int inapp_string = 2131099697;
			
			// aapt resource value: 0x7f06003f
			public const int inbox_icon = 2131099711;
			
			// aapt resource value: 0x7f060039
			public const int inbox_title = 2131099705;
			
			// aapt resource value: 0x7f06003a
			public const int mark_as_read = 2131099706;
			
			// aapt resource value: 0x7f060033
			public const int message_content = 2131099699;
			
			// aapt resource value: 0x7f060032
			public const int message_title = 2131099698;
			
			// aapt resource value: 0x7f06003c
			public const int more_apps_icon = 2131099708;
			
			// aapt resource value: 0x7f06004b
			public const int more_apps_title = 2131099723;
			
			// aapt resource value: 0x7f06004c
			public const int no_messages_yet = 2131099724;
			
			// aapt resource value: 0x7f06004d
			public const int oops_icon = 2131099725;
			
			// aapt resource value: 0x7f060043
			public const int oops_logo = 2131099715;
			
			// aapt resource value: 0x7f060044
			public const int oops_message = 2131099716;
			
			// aapt resource value: 0x7f060048
			public const int open_feedback = 2131099720;
			
			// aapt resource value: 0x7f06002a
			public const int open_inbox = 2131099690;
			
			// aapt resource value: 0x7f06004a
			public const int open_more_apps = 2131099722;
			
			// aapt resource value: 0x7f060030
			public const int optout_string = 2131099696;
			
			// aapt resource value: 0x7f06002b
			public const int pop_up_badge = 2131099691;
			
			// aapt resource value: 0x7f060041
			public const int powered_by = 2131099713;
			
			// aapt resource value: 0x7f060038
			public const int ptr_last_updated = 2131099704;
			
			// aapt resource value: 0x7f060035
			public const int ptr_pull_to_refresh = 2131099701;
			
			// aapt resource value: 0x7f060037
			public const int ptr_refreshing = 2131099703;
			
			// aapt resource value: 0x7f060036
			public const int ptr_release_to_refresh = 2131099702;
			
			// aapt resource value: 0x7f060046
			public const int pull_to_refresh_pull_label = 2131099718;
			
			// aapt resource value: 0x7f06004e
			public const int pull_to_refresh_refreshing_label = 2131099726;
			
			// aapt resource value: 0x7f060047
			public const int pull_to_refresh_release_label = 2131099719;
			
			// aapt resource value: 0x7f060045
			public const int pull_to_refresh_tap_label = 2131099717;
			
			// aapt resource value: 0x7f060042
			public const int separator = 2131099714;
			
			// aapt resource value: 0x7f060001
			public const int store_picture_message = 2131099649;
			
			// aapt resource value: 0x7f060000
			public const int store_picture_title = 2131099648;
			
			// aapt resource value: 0x7f06002e
			public const int tags_string = 2131099694;
			
			// aapt resource value: 0x7f060025
			public const int title_activity_main = 2131099685;
			
			// aapt resource value: 0x7f060022
			public const int wallet_buy_button_place_holder = 2131099682;
			
			// aapt resource value: 0x7f060026
			public const int yahoo = 2131099686;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public class Style
		{
			
			// aapt resource value: 0x7f05000c
			public const int AppBaseTheme = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int AppTheme = 2131034125;
			
			// aapt resource value: 0x7f05000f
			public const int NotificationText = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int NotificationTitle = 2131034128;
			
			// aapt resource value: 0x7f050000
			public const int Theme_IAPTheme = 2131034112;
			
			// aapt resource value: 0x7f050014
			public const int Theme_Splash = 2131034132;
			
			// aapt resource value: 0x7f05000e
			public const int Transparent = 2131034126;
			
			// aapt resource value: 0x7f050003
			public const int WalletFragmentDefaultButtonTextAppearance = 2131034115;
			
			// aapt resource value: 0x7f050002
			public const int WalletFragmentDefaultDetailsHeaderTextAppearance = 2131034114;
			
			// aapt resource value: 0x7f050001
			public const int WalletFragmentDefaultDetailsTextAppearance = 2131034113;
			
			// aapt resource value: 0x7f050004
			public const int WalletFragmentDefaultStyle = 2131034116;
			
			// aapt resource value: 0x7f050011
			public const int com_facebook_loginview_default_style = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int com_facebook_loginview_silver_style = 2131034130;
			
			// aapt resource value: 0x7f050007
			public const int ptr_arrow = 2131034119;
			
			// aapt resource value: 0x7f050006
			public const int ptr_header = 2131034118;
			
			// aapt resource value: 0x7f050005
			public const int ptr_headerContainer = 2131034117;
			
			// aapt resource value: 0x7f05000b
			public const int ptr_last_updated = 2131034123;
			
			// aapt resource value: 0x7f050008
			public const int ptr_spinner = 2131034120;
			
			// aapt resource value: 0x7f05000a
			public const int ptr_text = 2131034122;
			
			// aapt resource value: 0x7f050009
			public const int ptr_textwrapper = 2131034121;
			
			// aapt resource value: 0x7f050013
			public const int tooltip_bubble_text = 2131034131;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Styleable
		{
			
			// aapt resource value: { 0x7F010000, 0x7F010001, 0x7F010002 }
			public static int[] AdsAttrs = new int[] {
				2130771968,
				2130771969,
				2130771970};
			
			// aapt resource value: 0
			public const int AdsAttrs_adSize = 0;
			
			// aapt resource value: 1
			public const int AdsAttrs_adSizes = 1;
			
			// aapt resource value: 2
			public const int AdsAttrs_adUnitId = 2;
			
			// aapt resource value: { 0x7F010003, 0x7F010004, 0x7F010005 }
			public static int[] LoadingImageView = new int[] {
				2130771971,
				2130771972,
				2130771973};
			
			// aapt resource value: 2
			public const int LoadingImageView_circleCrop = 2;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 0
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
			
			// aapt resource value: { 0x7F010006, 0x7F010007, 0x7F010008, 0x7F010009, 0x7F01000A, 0x7F01000B, 0x7F01000C, 0x7F01000D, 0x7F01000E, 0x7F01000F, 0x7F010010, 0x7F010011, 0x7F010012, 0x7F010013, 0x7F010014, 0x7F010015 }
			public static int[] MapAttrs = new int[] {
				2130771974,
				2130771975,
				2130771976,
				2130771977,
				2130771978,
				2130771979,
				2130771980,
				2130771981,
				2130771982,
				2130771983,
				2130771984,
				2130771985,
				2130771986,
				2130771987,
				2130771988,
				2130771989};
			
			// aapt resource value: 1
			public const int MapAttrs_cameraBearing = 1;
			
			// aapt resource value: 2
			public const int MapAttrs_cameraTargetLat = 2;
			
			// aapt resource value: 3
			public const int MapAttrs_cameraTargetLng = 3;
			
			// aapt resource value: 4
			public const int MapAttrs_cameraTilt = 4;
			
			// aapt resource value: 5
			public const int MapAttrs_cameraZoom = 5;
			
			// aapt resource value: 6
			public const int MapAttrs_liteMode = 6;
			
			// aapt resource value: 0
			public const int MapAttrs_mapType = 0;
			
			// aapt resource value: 7
			public const int MapAttrs_uiCompass = 7;
			
			// aapt resource value: 15
			public const int MapAttrs_uiMapToolbar = 15;
			
			// aapt resource value: 8
			public const int MapAttrs_uiRotateGestures = 8;
			
			// aapt resource value: 9
			public const int MapAttrs_uiScrollGestures = 9;
			
			// aapt resource value: 10
			public const int MapAttrs_uiTiltGestures = 10;
			
			// aapt resource value: 11
			public const int MapAttrs_uiZoomControls = 11;
			
			// aapt resource value: 12
			public const int MapAttrs_uiZoomGestures = 12;
			
			// aapt resource value: 13
			public const int MapAttrs_useViewLifecycle = 13;
			
			// aapt resource value: 14
			public const int MapAttrs_zOrderOnTop = 14;
			
			// aapt resource value: { 0x7F010016, 0x7F010017, 0x7F010018, 0x7F010019 }
			public static int[] WalletFragmentOptions = new int[] {
				2130771990,
				2130771991,
				2130771992,
				2130771993};
			
			// aapt resource value: 0
			public const int WalletFragmentOptions_appTheme = 0;
			
			// aapt resource value: 1
			public const int WalletFragmentOptions_environment = 1;
			
			// aapt resource value: 3
			public const int WalletFragmentOptions_fragmentMode = 3;
			
			// aapt resource value: 2
			public const int WalletFragmentOptions_fragmentStyle = 2;
			
			// aapt resource value: { 0x7F01001A, 0x7F01001B, 0x7F01001C, 0x7F01001D, 0x7F01001E, 0x7F01001F, 0x7F010020, 0x7F010021, 0x7F010022, 0x7F010023, 0x7F010024 }
			public static int[] WalletFragmentStyle = new int[] {
				2130771994,
				2130771995,
				2130771996,
				2130771997,
				2130771998,
				2130771999,
				2130772000,
				2130772001,
				2130772002,
				2130772003,
				2130772004};
			
			// aapt resource value: 3
			public const int WalletFragmentStyle_buyButtonAppearance = 3;
			
			// aapt resource value: 0
			public const int WalletFragmentStyle_buyButtonHeight = 0;
			
			// aapt resource value: 2
			public const int WalletFragmentStyle_buyButtonText = 2;
			
			// aapt resource value: 1
			public const int WalletFragmentStyle_buyButtonWidth = 1;
			
			// aapt resource value: 6
			public const int WalletFragmentStyle_maskedWalletDetailsBackground = 6;
			
			// aapt resource value: 8
			public const int WalletFragmentStyle_maskedWalletDetailsButtonBackground = 8;
			
			// aapt resource value: 7
			public const int WalletFragmentStyle_maskedWalletDetailsButtonTextAppearance = 7;
			
			// aapt resource value: 5
			public const int WalletFragmentStyle_maskedWalletDetailsHeaderTextAppearance = 5;
			
			// aapt resource value: 10
			public const int WalletFragmentStyle_maskedWalletDetailsLogoImageType = 10;
			
			// aapt resource value: 9
			public const int WalletFragmentStyle_maskedWalletDetailsLogoTextColor = 9;
			
			// aapt resource value: 4
			public const int WalletFragmentStyle_maskedWalletDetailsTextAppearance = 4;
			
			// aapt resource value: { 0x7F01002C }
			public static int[] com_facebook_friend_picker_fragment = new int[] {
				2130772012};
			
			// aapt resource value: 0
			public const int com_facebook_friend_picker_fragment_multi_select = 0;
			
			// aapt resource value: { 0x7F010037, 0x7F010038, 0x7F010039, 0x7F01003A, 0x7F01003B }
			public static int[] com_facebook_like_view = new int[] {
				2130772023,
				2130772024,
				2130772025,
				2130772026,
				2130772027};
			
			// aapt resource value: 3
			public const int com_facebook_like_view_auxiliary_view_position = 3;
			
			// aapt resource value: 0
			public const int com_facebook_like_view_foreground_color = 0;
			
			// aapt resource value: 4
			public const int com_facebook_like_view_horizontal_alignment = 4;
			
			// aapt resource value: 1
			public const int com_facebook_like_view_object_id = 1;
			
			// aapt resource value: 2
			public const int com_facebook_like_view_style = 2;
			
			// aapt resource value: { 0x7F010031, 0x7F010032, 0x7F010033, 0x7F010034 }
			public static int[] com_facebook_login_view = new int[] {
				2130772017,
				2130772018,
				2130772019,
				2130772020};
			
			// aapt resource value: 0
			public const int com_facebook_login_view_confirm_logout = 0;
			
			// aapt resource value: 1
			public const int com_facebook_login_view_fetch_user_info = 1;
			
			// aapt resource value: 2
			public const int com_facebook_login_view_login_text = 2;
			
			// aapt resource value: 3
			public const int com_facebook_login_view_logout_text = 3;
			
			// aapt resource value: { 0x7F010025, 0x7F010026, 0x7F010027, 0x7F010028, 0x7F010029, 0x7F01002A, 0x7F01002B }
			public static int[] com_facebook_picker_fragment = new int[] {
				2130772005,
				2130772006,
				2130772007,
				2130772008,
				2130772009,
				2130772010,
				2130772011};
			
			// aapt resource value: 6
			public const int com_facebook_picker_fragment_done_button_background = 6;
			
			// aapt resource value: 4
			public const int com_facebook_picker_fragment_done_button_text = 4;
			
			// aapt resource value: 1
			public const int com_facebook_picker_fragment_extra_fields = 1;
			
			// aapt resource value: 0
			public const int com_facebook_picker_fragment_show_pictures = 0;
			
			// aapt resource value: 2
			public const int com_facebook_picker_fragment_show_title_bar = 2;
			
			// aapt resource value: 5
			public const int com_facebook_picker_fragment_title_bar_background = 5;
			
			// aapt resource value: 3
			public const int com_facebook_picker_fragment_title_text = 3;
			
			// aapt resource value: { 0x7F01002D, 0x7F01002E, 0x7F01002F, 0x7F010030 }
			public static int[] com_facebook_place_picker_fragment = new int[] {
				2130772013,
				2130772014,
				2130772015,
				2130772016};
			
			// aapt resource value: 0
			public const int com_facebook_place_picker_fragment_radius_in_meters = 0;
			
			// aapt resource value: 1
			public const int com_facebook_place_picker_fragment_results_limit = 1;
			
			// aapt resource value: 2
			public const int com_facebook_place_picker_fragment_search_text = 2;
			
			// aapt resource value: 3
			public const int com_facebook_place_picker_fragment_show_search_box = 3;
			
			// aapt resource value: { 0x7F010035, 0x7F010036 }
			public static int[] com_facebook_profile_picture_view = new int[] {
				2130772021,
				2130772022};
			
			// aapt resource value: 1
			public const int com_facebook_profile_picture_view_is_cropped = 1;
			
			// aapt resource value: 0
			public const int com_facebook_profile_picture_view_preset_size = 0;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
