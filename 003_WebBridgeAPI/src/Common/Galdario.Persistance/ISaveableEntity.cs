/*
 * Contract for types that convert to and from SaveProperty trees.
 */
namespace Galdario.Persistance
{
    public interface ISaveableEntity
    {
        SaveProperty ToSaveProperty(string propertyName);

        void LoadEntity(SaveProperty saveProperty);
    }
}
