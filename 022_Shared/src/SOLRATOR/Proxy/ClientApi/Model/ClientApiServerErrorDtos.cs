/*
 * Error response shape that holds only the two numeric status codes.
 */
using System;

namespace BRITEVEX.Shared.API.Model
{

public class ClientApiServerErrorResponseDto
{

    public Int64 code;

    public Int64 resultCode;

}


}
