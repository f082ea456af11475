/*
 * Plain data holder for an anime record; every field, including counts and flags such as
 * episodes_count and rasp_enable, is kept as a string.
 */
using System;

namespace CysaVel
{
    public class Animes
    {
        public String title { get; set; }
        public String poster { get; set; }
        public String id { get; set; }
        public String cats { get; set; }
        public String episodes { get; set; }
        public String day_of_week { get; set; }
        public String rasp_enable { get; set; }
        public String views { get; set; }
        public String episodes_count { get; set; }
    }
}
