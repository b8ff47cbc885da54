  /*
   * Holds the leaderboard and achievement identifiers as compile-time string constants.
   */
  namespace AportStory
  {
    public static class GPGSIds
    {
        public const string leaderboard_scores = "LEADERBOARD_ID_PLACEHOLDER";
        public const string achievement_summer = "ACHIEVEMENT_ID_PLACEHOLDER";
    }
      
  }
