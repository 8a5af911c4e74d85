/*
 * Slots error response with an optional numeric code and a service status block.
 */
using System;

namespace BRITEVEX.Shared.API.Model
{

public class SlotsServerErrorResponseDto
{

    public Int64? code;

    public ServiceMessage service;

}


}
