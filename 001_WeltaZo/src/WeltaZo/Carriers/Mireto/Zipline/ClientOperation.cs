/*
 * Ship, Status and Void operations; Void is 2 here but 1 in the Common enum.
 */
using System;

namespace WeltaZo.Carriers.Mireto.Zipline
{
    public enum ClientOperation
    {
        Ship,
        Status,
        Void
    }
}
