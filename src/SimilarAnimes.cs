/*
 * String-only record for a similar anime: title, poster, id, type and year.
 */
namespace CysaVel
{
    public class SimilarAnimes
    {
        public string title { get; set; }
        public string poster { get; set; }
        public string id { get; set; }
        public string type { get; set; }
        public string year { get; set; }
    }
}
