// Stands in for the game server's hero collection data: the replies' parts of the collection commands
// (Commands.Collection.cs) that Dtos.cs does not hold. A plain stand-in written for this project from the
// client's calls: each class has the fields, names, types and order of the client's DTO that reads it (named in its comment).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public List<CollectionUnitDto> collectionUnit_list = new List<CollectionUnitDto>();    // every hero the account has had
        public List<int> collectionTaken = new List<int>();                                    // collections whose reward was taken
    }

    // HeroCollectionManager.CollectionUnitDto (bNew: not yet shown in the collection)
    public class CollectionUnitDto
    {
        public int iStaticUnitId;
        public bool bNew;
    }

    // HeroCollectionManager.CollectionStatusDto (iStatus 0 incomplete, 1 complete, 2 reward taken)
    public class CollectionStatusDto
    {
        public int iStaticCollectionId, iStatus;
    }
}
