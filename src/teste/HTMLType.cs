/*
 * Report content kinds numbered from 0, each labelled through a Language resource key via its
 * Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace teste
{
    public enum HTMLType
    {
        [Display(Name = "Counter", ResourceType = typeof(Language))]
        Counter = 0,
        [Display(Name = "Supply", ResourceType = typeof(Language))]
        Supply = 1,
        [Display(Name = "Event", ResourceType = typeof(Language))]
        Event = 2
    }
}
