/*
 * String-only record for a recently released episode; EpisodesAdapter reads ep_number as
 * 'current/total' and splits it on '/'.
 */
namespace CysaVel
{
    public class NewEpisodes
    {
        public string animeTitle { get; set; }
        public string animeId { get; set; }
        public string episodeTitle { get; set; }
        public string episode_id { get; set; }
        public string views { get; set; }
        public string is_saw { get; set; }
        public string ep_number { get; set; }
        public string screenshot { get; set; }
    }
}
