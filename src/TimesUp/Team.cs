/*
 * Keeps one team's ID, colour and per-round score list. Scores are stored 0-based but addressed by
 * round numbers 1 to NUMBER_OF_ROUNDS, so round 1 is m_scores[0]. Each accessor checks for an
 * uninitialised list and an out-of-range round. On those it logs only in debug builds and
 * otherwise returns 0 or does nothing. TotalScore sums all rounds.
 */
using System.Collections.Generic;
using UnityEngine;
using SolraRix;

namespace TimesUp
{
    public class Team
    {
        public int teamID;
        public Color teamColor;

        const string k_tag = "Team";
        /// <summary>
        /// Filled by ResetScore in the constructor with one zero per round, so it is non-null after
        /// construction.
        /// </summary>
        List<int> m_scores;

        public Team(int p_TeamID, Color p_TeamColor)
        {
            teamID = p_TeamID;
            teamColor = p_TeamColor;

            ResetScore();
        }

        public int TotalScore
        {
            get
            {
                int total = 0;
                foreach(int roundPoint in m_scores)
                {
                    total += roundPoint;
                }
                return total;
            }
        }

        public int GetRoundScore(int round)
        {
            if(m_scores == null)
            {
                if(Debug.isDebugBuild)
                {
                    Trace.TLogError(k_tag, "m_scores not initialized !");
                }
                return 0;
            }

            // With three rounds, round 0 or round 4 returns 0 instead of throwing.
            if(round < 1 || round > m_scores.Count)
            {
                if(Debug.isDebugBuild)
                {
                    Trace.TLog(k_tag, "RoundScore -> Out of range !!");
                }
                return 0;
            }

            return m_scores[round-1];
        }

        public void ResetScore()
        {
            // Capacity alone leaves Count at 0, so the zeros must be added for round indexing to
            // work.
            m_scores = new List<int>(Const.NUMBER_OF_ROUNDS);
            for (int i = 0; i < Const.NUMBER_OF_ROUNDS; ++i)
            {
                m_scores.Add(0);
            }
        }

        public void AddRoundPoint(int round)
        {
            if(m_scores == null)
            {
                if(Debug.isDebugBuild)
                {
                    Trace.TLogError(k_tag, "m_scores not initialized !");
                }
                return;
            }

            if(round < 1 || round > m_scores.Count)
            {
                if(Debug.isDebugBuild)
                {
                    Trace.TLogError(k_tag, "AddRoundPoint -> Out of range !!");
                }
                return;
            }

            // Points change one at a time; RemoveRoundPoint below mirrors this with no lower
            // bound, so a round score can drop below zero.
            m_scores[round-1]++; 
        }

        public void RemoveRoundPoint(int round)
        {
            if(m_scores == null)
            {
                if(Debug.isDebugBuild)
                {
                    Trace.TLogError(k_tag, "m_scores not initialized !");
                }
                return;
            }

            if(round < 1 || round > m_scores.Count)
            {
                if(Debug.isDebugBuild)
                {
                    Trace.TLogError(k_tag, "RemoveRoundPoint -> Out of range !!");
                }
                return;
            }

            m_scores[round-1]--; 
        }
    }
}
