/*
 * Groups the item entries of one store under its id.
 */
using System.Collections.Generic;

public class StoreModel
{
	public int id;
    public List<StoreItemModel> listItem;
}
