#!/usr/bin/env python3
"""Stand-in for a GPS receiver on a serial port.

It opens a pseudo-terminal, links it as COMn (first argument, default COM1) in the working
directory, where the planner opens its ports, and writes a $GPRMC sentence with its checksum
every second for a boat that starts at a position and moves at a speed and course:

    python3 stubs/gps-receiver.py [COMn] [lat] [lon] [knots] [course]

Latitude and longitude are decimal degrees, north and east positive; the defaults put the boat
inside the demonstration chart. The link is removed when the stand-in stops.
"""
import math
import os
import signal
import sys
import termios
import time
import tty
from datetime import datetime, timezone


def checksum(body):
    value = 0
    for char in body:
        value ^= ord(char)
    return "%02X" % value


def rmc(now, lat, lon, knots, course):
    lat_deg, lon_deg = int(abs(lat)), int(abs(lon))
    body = "GPRMC,%s,A,%02d%07.4f,%s,%03d%07.4f,%s,%.1f,%.1f,%s,," % (
        now.strftime("%H%M%S.00"),
        lat_deg, (abs(lat) - lat_deg) * 60, "N" if lat >= 0 else "S",
        lon_deg, (abs(lon) - lon_deg) * 60, "E" if lon >= 0 else "W",
        knots, course, now.strftime("%d%m%y"))
    return "$%s*%s\r\n" % (body, checksum(body))


def main(args):
    link = args[0] if len(args) > 0 else "COM1"
    lat = float(args[1]) if len(args) > 1 else 50.45
    lon = float(args[2]) if len(args) > 2 else -2.30
    knots = float(args[3]) if len(args) > 3 else 6.0
    course = float(args[4]) if len(args) > 4 else 100.0

    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    if os.path.islink(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)

    def stop(*_):
        if os.path.islink(link):
            os.remove(link)
        sys.exit(0)

    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    print("GPS receiver on %s (%s)" % (link, os.ttyname(slave)), flush=True)
    while True:
        sentence = rmc(datetime.now(timezone.utc), lat, lon, knots, course)
        try:
            # A sentence nobody has read is dropped, as a serial line drops what arrives while
            # the port is closed, so a port opened later starts with the latest fix.
            termios.tcflush(slave, termios.TCIFLUSH)
            os.write(master, sentence.encode("ascii"))
            # Whatever the port echoes back is read and dropped, so the terminal never fills.
            os.read(master, 4096)
        except BlockingIOError:
            pass
        time.sleep(1)
        # One second at the given speed, in nautical miles, along the course
        distance = knots / 3600.0
        lat += distance * math.cos(math.radians(course)) / 60.0
        lon += distance * math.sin(math.radians(course)) / (60.0 * math.cos(math.radians(lat)))


if __name__ == "__main__":
    main(sys.argv[1:])
