/*
 * Holds two string-only data shapes. One is an episode with its screenshot, video URLs for three
 * qualities, availability flags and opening and ending markers. The other is a popular-anime card
 * with poster, categories, description, rating and an episode value.
 */
using System;

namespace CysaVel
{
    public class AnimeEpisodesCollection
    {
        public String episodeId { get; set; }
        public String episodeTitle { get; set; }
        public String screenshot { get; set; }
        public String video480 { get; set; }
        public String video720 { get; set; }
        public String video1080 { get; set; }
        public String fhd_available { get; set; }
        /// <summary>
        /// The adapters compare this against "Collapsed" to decide whether the watched marker is
        /// hidden.
        /// </summary>
        public String is_saw { get; set; }
        public String hd_available { get; set; }
        public String views { get; set; }
        public string op_start { get; set; }
        public string op_end { get; set; }
        public string en_start { get; set; }
        public string en_end { get; set; }
    }
    public class AnimePopular
    {
        public String title { get; set; }
        public String poster { get; set; }
        public String id { get; set; }
        public String cats { get; set; }
        public String day_of_week { get; set; }
        public String description { get; set; }
        public String rating { get; set; }
        public String episode { get; set; }
    }
}
