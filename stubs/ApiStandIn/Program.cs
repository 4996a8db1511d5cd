// Stand-in for the car-sharing back end, WeChat's OAuth service and the SMS gateway: the entry
// point that serves them on the address given with --urls (see shared/stand-in.md and README.md).
ObdeTec.StandIn.StandIn.Build(args).Run();
