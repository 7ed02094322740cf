/*
 * Reuses ConfirmPanel's behaviour unchanged under a separate type, adding no members.
 */
using UnityEngine;

public class ReviewConfirmPanel : ConfirmPanel
{
}
