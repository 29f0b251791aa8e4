/*
 * Describes one class from the catalogue: its details, its reviews, and two values the user edits.
 * Notes and IsSelected raise PropertyChanged when they get a new value. The rest are plain
 * properties, so changing them after binding does not update the view.
 */
using System;
using System.Collections.Generic;

namespace NORDALIO.Core.BusinessLogic.Models.Views
{
    public class ClassModel : ObservableModel
    {
        private bool _isSelected;
        private string _notes;

        public int Id { get; set; }
        public int ProgramId { get; set; }
        public string Name { get; set; }
        public string Style { get; set; }
        public string Instructor { get; set; }
        public string Description { get; set; }
        public int DurationMinutes { get; set; }
        public double Rating { get; set; }
        public bool IsBeginner { get; set; }
        public DateTime DateAdded { get; set; }
        public string ImageUrlThumb { get; set; }
        public string VideoUrl { get; set; }
        /// <summary>
        /// Starts empty rather than null, so reviews can be counted or added without a check; the
        /// setter can still replace it with null.
        /// </summary>
        public List<ReviewModel> Reviews { get; set; } = new List<ReviewModel>();

        public string Notes
        {
            get => _notes;
            set => SetProperty(ref _notes, value);
        }

        // Marked in a listing's edit mode.
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
