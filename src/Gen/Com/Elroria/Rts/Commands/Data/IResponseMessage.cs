namespace Gen.Com.Elroria.Rts.Commands.Data
{
    /// <summary>A reply that carries the server's status code for the request.</summary>
    public interface IResponseMessage
    {
        DataStatusCodeNetwork StatusCode { get; set; }
    }
}
