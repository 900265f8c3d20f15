namespace Assistant.Dto
{
    /// <summary>
    /// The user carried in an activation token's payload.
    /// </summary>
    public class User
    {
        public string Email { get; set; }
    }
}
