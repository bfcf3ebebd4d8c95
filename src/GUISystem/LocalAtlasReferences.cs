/*
 * Maps the named parts of each screen, popup or panel to fixed integers, with one enum per screen.
 * Every value is written out, so members need not be listed in numeric order, and adding or moving
 * a member never shifts another; changing a number changes the integer every cast of that member
 * yields. Each enum is a separate type, so the same number recurs across them without clash.
 * LocalizationUtils.KeyFromEnum turns a member such as hud.crosshair into the key "hud_crosshair".
 */
namespace GUISystem
{
    /// <summary>
    /// Uses 1 to 3; instructions declares the same three names with the same numbers.
    /// </summary>
    public enum canvas
    {
        icon = 1,
        header = 2,
        text = 3,
    }

    /// <summary>
    /// Uses 1 to 4, listed out of numeric order, so read the values rather than the positions.
    /// </summary>
    public enum confirmation_popup
    {
        confirmation_cancel = 3,
        confirmation_confirm = 2,
        confirmation_text = 4,
        popup_background = 1,
    }

    /// <summary>
    /// Uses 1 to 11; each of the three bottom buttons has a base, a clickable and a label member.
    /// </summary>
    public enum generic
    {
        backdrop = 2,
        button_bottom_center = 3,
        button_bottom_center_clickable = 8,
        button_bottom_center_label = 10,
        button_bottom_left = 4,
        button_bottom_left_clickable = 6,
        button_bottom_left_label = 9,
        button_bottom_right = 5,
        button_bottom_right_clickable = 7,
        button_bottom_right_label = 11,
        title = 1,
    }

    /// <summary>
    /// Uses 1 to 13; each goal has a base, description and header member, grouped in threes from 3
    /// to 11 for goals 1 to 3.
    /// </summary>
    public enum goals_screen
    {
        area = 2,
        finished_button = 12,
        goal_1 = 5,
        goal_1_description = 3,
        goal_1_header = 4,
        goal_2 = 8,
        goal_2_description = 6,
        goal_2_header = 7,
        goal_3 = 11,
        goal_3_description = 9,
        goal_3_header = 10,
        goal_area = 1,
        header = 13,
    }

    /// <summary>
    /// Uses every number from 1 to 31 exactly once, so a new member needs 32 or above to keep
    /// values unique.
    /// </summary>
    public enum hud
    {
        achievment_description = 18,
        achivement_header = 6,
        achivement_icon = 16,
        achivement_popup = 15,
        achivement_text = 17,
        aim_area = 26,
        attack_indicator = 21,
        barrel_fight = 2,
        barrel_fight_text = 20,
        crosshair = 9,
        dwarf_name = 12,
        fight_mouse = 14,
        finish_text = 30,
        gameover = 27,
        gameover_score = 29,
        gameover_text = 28,
        health_bar = 1,
        help_header = 19,
        help_icon = 13,
        help_popup = 11,
        help_text = 7,
        menubar_audio = 22,
        menubar_playback = 24,
        menubar_root = 25,
        menubar_screen = 23,
        respawn_message = 31,
        portrait = 5,
        portrait_frame = 10,
        score_floater = 8,
        score_header = 3,
        score_number = 4,
    }

    public enum instructions
    {
        header = 2,
        icon = 1,
        text = 3,
    }

    /// <summary>
    /// Uses 1 to 4, with new_rectangle taking 4 after the other three.
    /// </summary>
    public enum intro_screen
    {
        overlay = 3,
        start_button = 1,
        title_treatment = 2,
        new_rectangle = 4,
    }

    /// <summary>
    /// Uses 1 to 32; rows 0 to 4 each have block, name, photo, reward and score members, and each
    /// row takes a run of five consecutive values starting at 5, 10, 15, 20 and 25.
    /// </summary>
    public enum leaderboard
    {
        block_0 = 9,
        block_1 = 10,
        block_2 = 15,
        block_3 = 20,
        block_4 = 25,
        name_0 = 7,
        name_1 = 11,
        name_2 = 16,
        name_3 = 21,
        name_4 = 26,
        name_header = 2,
        next = 30,
        page_number = 31,
        photo_0 = 5,
        photo_1 = 12,
        photo_2 = 17,
        photo_3 = 22,
        photo_4 = 27,
        previous = 32,
        rank_header = 1,
        reward_0 = 6,
        reward_1 = 13,
        reward_2 = 18,
        reward_3 = 23,
        reward_4 = 28,
        score = 3,
        score_0 = 8,
        score_1 = 14,
        score_2 = 19,
        score_3 = 24,
        score_4 = 29,
        separator = 4,
    }

    /// <summary>
    /// Repeats every leaderboard member with the same number and adds 33 to 45: error_message, five
    /// photoframe and five rank members, close and close_click.
    /// </summary>
    public enum leaderboards
    {
        block_0 = 9,
        block_1 = 10,
        block_2 = 15,
        block_3 = 20,
        block_4 = 25,
        close = 44,
        error_message = 33,
        name_0 = 7,
        name_1 = 11,
        name_2 = 16,
        name_3 = 21,
        name_4 = 26,
        name_header = 2,
        next = 30,
        page_number = 31,
        photo_0 = 5,
        photo_1 = 12,
        photo_2 = 17,
        photo_3 = 22,
        photo_4 = 27,
        photoframe_0 = 34,
        photoframe_1 = 35,
        photoframe_2 = 36,
        photoframe_3 = 37,
        photoframe_4 = 38,
        previous = 32,
        rank_0 = 39,
        rank_1 = 40,
        rank_2 = 41,
        rank_3 = 42,
        rank_4 = 43,
        rank_header = 1,
        reward_0 = 6,
        reward_1 = 13,
        reward_2 = 18,
        reward_3 = 23,
        reward_4 = 28,
        score = 3,
        score_0 = 8,
        score_1 = 14,
        score_2 = 19,
        score_3 = 24,
        score_4 = 29,
        separator = 4,
        close_click = 45,
    }

    /// <summary>
    /// Each goal group has a base, header and description member; headers and descriptions
    /// interleave from 8 to 13, and the three goal icons take 21 to 23.
    /// </summary>
    public enum loading_screen
    {
        back = 3,
        back_clickable = 15,
        back_text = 16,
        goal_1 = 4,
        goal_1_description = 9,
        goal_1_header = 8,
        goal_2 = 6,
        goal_2_description = 11,
        goal_2_header = 10,
        goal_3 = 7,
        goal_3_description = 13,
        goal_3_header = 12,
        goal_area = 5,
        goal_explanation = 14,
        goal_icon_bottom = 21,
        goal_icon_middle = 22,
        goal_icon_top = 23,
        next_text = 19,
        next = 17,
        next_clickable = 18,
        progress_bar = 1,
        progress_bar_title = 2,
    }

    /// <summary>
    /// Uses 1 to 20; buttons, clickables and texts are numbered independently, so button N, its
    /// clickable and its text are not adjacent values.
    /// </summary>
    public enum mainmenu
    {
        button_1_clickable = 8,
        button_1_text = 12,
        button_2_text = 13,
        button_3_text = 14,
        button_4_text = 15,
        button_5_text = 18,
        button_6_text = 19,
        button1 = 1,
        button2 = 9,
        button2_clickable = 3,
        button3 = 10,
        button3_clickable = 4,
        button4 = 11,
        button4_clickable = 2,
        button5 = 16,
        button5_clickable = 6,
        button6 = 17,
        button6_clickable = 7,
        overlay = 20,
        title_treatment = 5,
    }

    /// <summary>
    /// Uses 1 to 11; each quality level has a radio button, a text and a clickable-area member.
    /// </summary>
    public enum options_screen
    {
        graphics_quality_header = 6,
        graphics_quality_high_radiobtn = 8,
        graphics_quality_high_text = 5,
        graphics_quality_low_clickablearea = 10,
        graphics_quality_low_radiobtn = 9,
        graphics_quality_low_text = 7,
        music_volume_slider = 3,
        music_volume_slider_header = 1,
        sfx_volume_slider = 4,
        sfx_volume_slider_header = 2,
        graphics_quality_high_clickablearea = 11,
    }

    /// <summary>
    /// Uses 1 to 10, with the two text members holding 1 and 2.
    /// </summary>
    public enum pause_screen
    {
        arrows = 3,
        dodge_help = 8,
        left_mouse = 5,
        move_help = 4,
        r_key = 9,
        respawn_help = 10,
        shoot_help = 6,
        space = 7,
        space_text = 1,
		r_text = 2,
    }

    /// <summary>
    /// Gives each shared name the same number as mainmenu but has no overlay member, so it uses 1
    /// to 19.
    /// </summary>
    public enum pausepopup
    {
        button_1_clickable = 8,
        button_1_text = 12,
        button_2_text = 13,
        button_3_text = 14,
        button_4_text = 15,
        button_5_text = 18,
        button_6_text = 19,
        button1 = 1,
        button2 = 9,
        button2_clickable = 3,
        button3 = 10,
        button3_clickable = 4,
        button4 = 11,
        button4_clickable = 2,
        button5 = 16,
        button5_clickable = 6,
        button6 = 17,
        button6_clickable = 7,
        title_treatment = 5,
    }

    /// <summary>
    /// Uses 1 to 24; the four clickable members hold 21 to 24, numbered after every other member.
    /// </summary>
    public enum result_screen
    {
        bonus_title = 17,
        extra_bonus = 8,
        facebook_icon = 18,
        icon_1 = 2,
        icon_1_desc = 5,
        icon_2 = 3,
        icon_2_desc = 6,
        icon_3 = 4,
        icon_3_desc = 7,
        main_menu_button = 10,
        main_menu_clickable = 23,
        play_again_clickable = 24,
        newroot = 19,
        play_again = 11,
        post_score = 12,
        post_score_clickable = 21,
        post_score_error = 14,
        post_wall = 15,
        post_wall_clickable = 22,
        post_wall_error = 16,
        result_header = 1,
        score_field = 9,
        submit_prompt = 20,
        total_score_text = 13,
    }
    
	/// <summary>
	/// Uses 1 to 3, with pause_button first.
	/// </summary>
	public enum utility_bar
    {
        options_button = 2,
        pause_button = 1,
        new_rectangle = 3,
    }
}
