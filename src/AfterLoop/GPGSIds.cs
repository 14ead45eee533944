/*
 * Holds achievement and leaderboard identifier strings as compile-time constants for code that
 * unlocks achievements or posts scores. Callers refer to the constant names, so each string value
 * can change here without touching any call site.
 */
namespace AfterLoop {
    /// <summary>
    /// const values are copied into calling code at compile time, so assemblies built against old
    /// values keep them until they are recompiled.
    /// </summary>
    public static class GPGSIds {
        public const string achievement_novice_collector = "ACHIEVEMENT_ID_NOVICE_COLLECTOR";
        public const string achievement_experienced_adventurer = "ACHIEVEMENT_ID_EXPERIENCED_ADVENTURER";
        public const string achievement_hidden_palace = "ACHIEVEMENT_ID_HIDDEN_PALACE";
        public const string achievement_talented_adventurer = "ACHIEVEMENT_ID_TALENTED_ADVENTURER";
        public const string achievement_skilled_collector = "ACHIEVEMENT_ID_SKILLED_COLLECTOR";
        public const string achievement_skillful_mime = "ACHIEVEMENT_ID_SKILLFUL_MIME";
        public const string achievement_talented_time_runner = "ACHIEVEMENT_ID_TALENTED_TIME_RUNNER";
        public const string achievement_aim_for_the_stars = "ACHIEVEMENT_ID_AIM_FOR_THE_STARS";
        public const string achievement_first_door = "ACHIEVEMENT_ID_FIRST_DOOR";
        /// <summary>
        /// This is the only leaderboard id, and every other constant here is an achievement id.
        /// </summary>
        public const string leaderboard_high_score = "LEADERBOARD_ID_HIGH_SCORE";
        public const string achievement_time_traveler = "ACHIEVEMENT_ID_TIME_TRAVELER";
        public const string achievement_first_key = "ACHIEVEMENT_ID_FIRST_KEY";
        public const string achievement_bit_bucket = "ACHIEVEMENT_ID_BIT_BUCKET";
        public const string achievement_expert_adventurer = "ACHIEVEMENT_ID_EXPERT_ADVENTURER";
        public const string achievement_rookie_adventurer = "ACHIEVEMENT_ID_ROOKIE_ADVENTURER";
        public const string achievement_worn_wheels = "ACHIEVEMENT_ID_WORN_WHEELS";
        public const string achievement_senior_adventurer = "ACHIEVEMENT_ID_SENIOR_ADVENTURER";
        public const string achievement_like_a_gamepad = "ACHIEVEMENT_ID_LIKE_A_GAMEPAD";
        public const string achievement_senior_mime = "ACHIEVEMENT_ID_SENIOR_MIME";
        public const string achievement_found_the_exit = "ACHIEVEMENT_ID_FOUND_THE_EXIT";
        /// <summary>
        /// This constant's name and its string value differ, and calling code depends only on the
        /// name.
        /// </summary>
        public const string achievement_welcome_to_afterloop = "ACHIEVEMENT_ID_WELCOME";
        public const string achievement_proficient_time_runner = "ACHIEVEMENT_ID_PROFICIENT_TIME_RUNNER";
        public const string achievement_such_a_cry_baby = "ACHIEVEMENT_ID_SUCH_A_CRY_BABY";
        public const string achievement_first_bit = "ACHIEVEMENT_ID_FIRST_BIT";
    }
}
