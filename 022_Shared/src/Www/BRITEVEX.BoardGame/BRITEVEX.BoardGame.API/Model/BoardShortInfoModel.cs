/*
 * Minimal challenge info: an id and a UTC expiry. IsTimeAlreadyExpired checks the clock on each
 * read, so Empty, set at DateTime.MinValue, always reads as expired.
 */
using System;

namespace BRITEVEX.BoardGame.API.Model {

    public class BoardShortInfoModel {
        public static readonly BoardShortInfoModel Empty = new BoardShortInfoModel(DateTime.MinValue, string.Empty);

        public readonly DateTime ExpiredDateTimeUtc;

        public readonly string ChallengeId;

        public bool IsTimeAlreadyExpired => ExpiredDateTimeUtc < DateTime.UtcNow;

        public BoardShortInfoModel(DateTime expiredDateTimeUtc, string challengeId) {
            ExpiredDateTimeUtc = expiredDateTimeUtc;
            ChallengeId = challengeId;
        }
    }

}
