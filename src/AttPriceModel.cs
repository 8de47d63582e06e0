/*
 * Pairs an attribute code with its price, both stored as integers.
 */
using System;

public class AttPriceModel
{
	public int Attribute;
	public int Price;
}
