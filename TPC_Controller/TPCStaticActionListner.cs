using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Where the controller keeps the player's body.
    /// </summary>
    public static class TPCStaticActionListner
    {
        public static Transform TPCTransform;
    }
}
