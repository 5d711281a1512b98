using System;

namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security challenge
    /// </summary>
    public class SecurityChallenge : NonVersionedEntityData
    {
        /// <summary>
        /// Gets or sets the challenge text
        /// </summary>
        public string ChallengeText { get; set; }
    }
}
