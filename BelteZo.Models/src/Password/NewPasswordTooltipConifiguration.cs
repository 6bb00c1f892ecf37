/*
 * Wraps the read-only list of per-language NewPasswordAudio entries.
 */
namespace BelteZo.Models.Password
{
    using System.Collections.Generic;

    public class NewPasswordTooltipConifiguration
    {
        public IReadOnlyList<NewPasswordAudio> NewPasswordAudios { get; set; }
    }
}
