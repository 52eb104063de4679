/*
 * Card faces as int codes: values 0 to 23 are animals, and the negative values mark the back side
 * and an undefined card.
 */
using UnityEngine;

public enum CardType : int
{
	Undefined	= -2,
	BackSide 	= -1,
	Panda		= 0,
	Monkey		= 1,
	Orangutan	= 2,
	Panther		= 3,
	Puma		= 4,
	Leopard		= 5,
	Lion		= 6,
	Cougar		= 7,
	Tiger		= 8,
	Elephant	= 9,
	Penguin		= 10,
	Zebra		= 11,
	Hen			= 12,
	Rooster		= 13,
	Pig			= 14,
	Dog			= 15,
	Rabbit		= 16,
	Owl			= 17,
	Sheep		= 18,
	Cat			= 19,
	Deer		= 20,
	Donkey		= 21,
	Cow			= 22,
	Fox			= 23
}
