/*
 * Game-wide constants for the TimesUp namespace, exposed as read-only properties over private
 * static fields. They give turn times of 30 for party and 40 for family, an error time value of 5,
 * and card counts of 40 and 30. They also set three rounds and two teams by default.
 */
using UnityEngine;

namespace TimesUp
{
    public static class Const
    {
        public static float PARTY_TURN_TIME { get { return _PARTY_TURN_TIME; } }
        public static float FAMILY_TURN_TIME { get { return _FAMILY_TURN_TIME; } }
        public static float ERROR_TIME_VALUE { get { return _ERROR_TIME_VALUE; } }
        public static int PARTY_NUMBER_OF_CARDS { get { return _PARTY_NUMBER_OF_CARDS; } }
        public static int FAMILY_NUMBER_OF_CARDS { get { return _FAMILY_NUMBER_OF_CARDS; } }
        public static int NUMBER_OF_ROUNDS { get { return _NUMBER_OF_ROUNDS; } }
        public static int DEFAULT_NUMBER_OF_TEAM { get { return _DEFAULT_NUMBER_OF_TEAM; } }

        private static float _PARTY_TURN_TIME = 30f;
        private static float _FAMILY_TURN_TIME = 40f;
        private static float _ERROR_TIME_VALUE = 5f;
        private static int _PARTY_NUMBER_OF_CARDS = 40;
        private static int _FAMILY_NUMBER_OF_CARDS = 30;
        /// <summary>
        /// Team sizes its score list from this, and ScoreModule compares CurrentRound against it.
        /// </summary>
        private static int _NUMBER_OF_ROUNDS = 3;
        private static int _DEFAULT_NUMBER_OF_TEAM = 2;
    }
}
