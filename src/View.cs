/*
 * Declares View, an empty class with no members.
 */
using UnityEngine;

public class View{
    
}
