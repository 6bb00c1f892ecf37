namespace BelteZo.Api.Dtos.QuavoZo
{
    /// <summary>
    /// Updating a nominee sends the same fields as adding one.
    /// </summary>
    public class LifeInsuranceUpdateNomineeRequestQuavoZoDto : LifeInsuranceAddNomineeRequestQuavoZoDto
    {
    }
}
