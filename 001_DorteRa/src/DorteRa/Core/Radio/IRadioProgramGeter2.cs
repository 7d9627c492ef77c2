/*
 * Program lookups that also return, through an out parameter, until when the result stays valid.
 */
using System;

namespace DorteRa.Core.Radio
{
    public interface IRadioProgramGeter2 : IRadioProgramGeter
    {
        RadioProgram[] GetPrograms(string arg, DateTime date, out DateTime expirationDate);

        RadioProgram GetProgram(string arg, DateTime date, out DateTime expirationDate);
    }
}
