using System.Collections.Generic;

namespace NORDALIO.Core.BusinessLogic.Models.Views
{
    /// <summary>
    /// A category is the list of its programs, so a grouped listing shows it as one group.
    /// </summary>
    public class ProgramCategoryModel : List<ProgramModel>
    {
        public ProgramCategoryModel()
        {
        }

        public ProgramCategoryModel(IEnumerable<ProgramModel> programs)
            : base(programs)
        {
        }

        public string CategoryName { get; set; }
        public string Description { get; set; }
    }
}
