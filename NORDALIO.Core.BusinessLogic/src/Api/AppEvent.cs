/*
 * Pairs a name with a DateTime, as a plain record with no behaviour.
 */
using System;

namespace NORDALIO.Core.BusinessLogic.Models.Api
{
    public class AppEvent
    {
        public string Name { get; set; }
        public DateTime Date { get; set; }
    }
}
