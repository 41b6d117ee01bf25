# Shared by the stand-ins for the device's own commands (sudo, dpkg, systemctl, rm) that an SSH
# session on the test's sshd finds first on PATH. The setting DEVICE_ROOT names the folder that
# stands for the device's "/": the commands act there only, and each records what it was asked in
# $DEVICE_ROOT/var/log/commands.log. Sourced by each of them.
if [ -z "$DEVICE_ROOT" ] || [ ! -d "$DEVICE_ROOT" ]; then
    echo "$(basename "$0"): DEVICE_ROOT is not set to the device's folder" >&2
    exit 1
fi
mkdir -p "$DEVICE_ROOT/var/log"
echo "$(basename "$0") $*" >> "$DEVICE_ROOT/var/log/commands.log"

# Root, or a command that sudo runs.
privileged() { [ "$(id -u)" = 0 ] || [ -n "$SUDO_USER" ]; }
