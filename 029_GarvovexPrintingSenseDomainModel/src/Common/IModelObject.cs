namespace Garvovex.Printing.Sense.Domain.Model.Common
{
    /// <summary>
    /// Marks an object of the repository domain model.
    /// </summary>
    public interface IModelObject
    {
    }
}
