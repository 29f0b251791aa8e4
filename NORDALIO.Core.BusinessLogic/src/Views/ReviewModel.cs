/*
 * A review whose rating and message update bound views when they change.
 */
using System.Collections.Generic;

namespace NORDALIO.Core.BusinessLogic.Models.Views
{
    public class ReviewModel : ObservableModel
    {
        private int _rating;
        private string _message;

        public int Id { get; set; }
        public string Author { get; set; }

        public int Rating
        {
            get => _rating;
            set => SetProperty(ref _rating, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        /// <summary>
        /// Starts empty, and it is a plain List, so adding a reply does not refresh a bound view.
        /// </summary>
        public List<string> Replies { get; set; } = new List<string>();
    }
}
