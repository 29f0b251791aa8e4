/*
 * Describes one catalogue program: its text, thumbnail, star rating, beginner flag and two string
 * lists. None of it raises change events, and both lists start empty rather than null.
 */
using System.Collections.Generic;

namespace NORDALIO.Core.BusinessLogic.Models.Views
{
    public class ProgramModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ImageUrlThumb { get; set; }
        public string Description { get; set; }
        public double RatedStars { get; set; }
        public bool IsBeginner { get; set; }
        public List<string> WhoIsThisFor { get; set; } = new List<string>();
        public List<string> WhatIsIncluded { get; set; } = new List<string>();
    }
}
