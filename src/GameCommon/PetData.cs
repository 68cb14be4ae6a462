/*
 * One row of the Pet table, read by GameFlow.CreatePetByID.
 */
namespace GameCommon
{
    public class PetData
    {
        public int id;
        public string resName;
        public bool canRevive;
    }
}
